namespace Zalvotia.Ics.Electric.Enums;

/// <summary>
/// 预警类型
/// The numbers are stored in ElectricAlertRecord.AlertType: do not renumber them.
/// </summary>
public enum ElectricAlertType
{
    /// <summary>
    /// 温度
    /// </summary>
    Temperature = 1,

    /// <summary>
    /// 电压下限
    /// </summary>
    MinVoltage = 2,

    /// <summary>
    /// 电压上限
    /// </summary>
    MaxVoltage = 3,

    /// <summary>
    /// 电流
    /// </summary>
    Current = 4,

    /// <summary>
    /// 剩余电流
    /// </summary>
    ResidualCurrent = 5
}
