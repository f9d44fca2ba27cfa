using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities;
using Zalvotia.Ics.Electric;

namespace Zalvotia.Ics.Electric.Records;

/// <summary>
/// 电箱数据历史记录
/// </summary>
public class ElectricClientRecord : Entity<Guid>
{
    /// <summary>
    /// 触发时间
    /// </summary>
    public DateTime ClientTime { get; set; }
    /// <summary>
    /// 服务器接收数据时间
    /// </summary>
    public DateTime ServerTime { get; set; }
    /// <summary>
    /// 设备名称
    /// </summary>
    public string? DeviceNo { get; set; }
    /// <summary>
    /// A相电压
    /// </summary>
    public double VoltageA { get; set; }
    /// <summary>
    /// B相电压
    /// </summary>
    public double VoltageB { get; set; }
    /// <summary>
    /// C相电压
    /// </summary>
    public double VoltageC { get; set; }
    /// <summary>
    /// A相电流
    /// </summary>
    public double CurrentA { get; set; }
    /// <summary>
    /// B相电流
    /// </summary>
    public double CurrentB { get; set; }
    /// <summary>
    /// C项电流
    /// </summary>
    public double CurrentC { get; set; }
    /// <summary>
    /// A相温度
    /// </summary>
    public double TemperatureA { get; set; }
    /// <summary>
    /// B相温度
    /// </summary>
    public double TemperatureB { get; set; }
    /// <summary>
    /// C相温度
    /// </summary>
    public double TemperatureC { get; set; }
    /// <summary>
    /// 零线温度
    /// </summary>
    public double TemperatureN { get; set; }
    /// <summary>
    /// 剩余电流
    /// </summary>
    public double ResidualCurrent { get; set; }
    /// <summary>
    /// A电路温度是否危险
    /// </summary>
    public bool AlertTemperatureA { get; set; }
    /// <summary>
    /// B电路温度是否危险
    /// </summary>
    public bool AlertTemperatureB { get; set; }
    /// <summary>
    /// C电路温度是否危险
    /// </summary>
    public bool AlertTemperatureC { get; set; }
    /// <summary>
    /// A电路电压是否超过上限
    /// </summary>
    public bool AlertVoltageAMax { get; set; }
    /// <summary>
    /// B电路电压是否超过上限
    /// </summary>
    public bool AlertVoltageBMax { get; set; }
    /// <summary>
    /// C电路电压是否超过上限
    /// </summary>
    public bool AlertVoltageCMax { get; set; }
    /// <summary>
    /// A电路电压是否超过下限
    /// </summary>
    public bool AlertVoltageAMin { get; set; }
    /// <summary>
    /// B电路电压是否超过下限
    /// </summary>
    public bool AlertVoltageBMin { get; set; }
    /// <summary>
    /// C电路电压是否超过下限
    /// </summary>
    public bool AlertVoltageCMin { get; set; }
    /// <summary>
    /// A电路有功功率
    /// </summary>
    public double ActivePowerA { get; set; }
    /// <summary>
    /// B电路有功功率
    /// </summary>
    public double ActivePowerB { get; set; }
    /// <summary>
    /// C电路有功功率
    /// </summary>
    public double ActivePowerC { get; set; }
    /// <summary>
    /// Parameterless constructor for ORM materialization; callers use the full constructor.
    /// </summary>
    protected ElectricClientRecord()
    {
    }

    /// <summary>
    /// Historical snapshot of one cabinet reading. It is stored through
    /// IElectricClientRecordRepository, which takes the cabinet id separately, so the record
    /// carries no client id.
    /// </summary>
    public ElectricClientRecord(
        Guid id,
        DateTime clientTime,
        DateTime serverTime,
        string? deviceNo,
        double voltageA,
        double voltageB,
        double voltageC,
        double currentA,
        double currentB,
        double currentC,
        double temperatureA,
        double temperatureB,
        double temperatureC,
        double residualCurrent,
        double activePowerA,
        double activePowerB,
        double activePowerC) : base(id)
    {
        // TemperatureN and all Alert* flags are not parameters here. They stay at 0 and false
        // unless set after construction.
        ClientTime = clientTime;
        ServerTime = serverTime;
        // DeviceNo may be null here, unlike ElectricRecord and ElectricCurrentData, where it is
        // non-nullable.
        DeviceNo = deviceNo;
        VoltageA = voltageA;
        VoltageB = voltageB;
        VoltageC = voltageC;
        CurrentA = currentA;
        CurrentB = currentB;
        CurrentC = currentC;
        TemperatureA = temperatureA;
        TemperatureB = temperatureB;
        TemperatureC = temperatureC;
        ResidualCurrent = residualCurrent;
        ActivePowerA = activePowerA;
        ActivePowerB = activePowerB;
        ActivePowerC = activePowerC;
    }
}
