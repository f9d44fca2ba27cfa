namespace Zalvotia.Ics.Electric.Alerts.Dtos;

/// <summary>
/// 预警级别统计
/// </summary>
public class ElectricAlertLevelReport
{
    /// <summary>
    /// 预警级别
    /// </summary>
    public int AlertLevel { get; set; }

    /// <summary>
    /// 数量
    /// </summary>
    public int Count { get; set; }
}
