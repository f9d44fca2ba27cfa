namespace Zalvotia.Ics.Electric.Alerts.Dtos;

/// <summary>
/// 预警类型统计
/// </summary>
public class ElectricAlertTypeReport
{
    /// <summary>
    /// 预警类型
    /// </summary>
    public int AlertType { get; set; }

    /// <summary>
    /// 数量
    /// </summary>
    public int Count { get; set; }
}
