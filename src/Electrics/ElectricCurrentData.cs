/*
 * Holds one snapshot of a cabinet's readings: per-phase voltage, current, temperature and active
 * power, neutral temperature, residual current and the two daily peaks. Each snapshot carries a
 * device timestamp and a server receipt timestamp. Unlike the Guid-keyed record types, it is keyed
 * by a string Id, and its constructor stores every value exactly as given, with no checks or
 * derived fields.
 */
using System;
using Volo.Abp.Domain.Entities;
using Zalvotia.Ics.Electric;

namespace Zalvotia.Ics.Electric.Electrics;

/// <summary>
/// 电箱当前数据
/// </summary>
public class ElectricCurrentData : Entity<string>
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
    /// 设备编号
    /// </summary>
    public string DeviceNo { get; set; }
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
    /// C相电流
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
    /// 当日电压峰值
    /// </summary>
    public double TodayMaxVoltage { get; set; }
    /// <summary>
    /// 当日温度峰值
    /// </summary>
    public double TodayMaxTemperature { get; set; }
    /// <summary>
    ///  A相有功功率
    /// </summary>
    public double ActivePowerA { get; set; }
    /// <summary>
    ///  B相有功功率
    /// </summary>
    public double ActivePowerB { get; set; }
    /// <summary>
    ///  C相有功功率
    /// </summary>
    public double ActivePowerC { get; set; }
    /// <summary>
    /// Parameterless constructor for the ORM. It leaves the Id and DeviceNo null and every reading
    /// at zero.
    /// </summary>
    protected ElectricCurrentData()
    {
    }

    /// <summary>
    /// The string id and deviceNo are independent arguments and nothing here ties one to the other.
    /// A caller that looks rows up by device number must keep them consistent itself.
    /// </summary>
    public ElectricCurrentData(
        string id,
        DateTime clientTime,
        DateTime serverTime,
        string deviceNo,
        double voltageA,
        double voltageB,
        double voltageC,
        double currentA,
        double currentB,
        double currentC,
        double temperatureA,
        double temperatureB,
        double temperatureC,
        double temperatureN,
        double residualCurrent,
        double todayMaxVoltage,
        double todayMaxTemperature,
        double activePowerA,
        double activePowerB,
        double activePowerC) : base(id)
    {
        // ClientTime comes from the device and ServerTime records when the data was received. Both
        // are stored without conversion, so any clock skew or time-zone difference between device
        // and server stays in the data.
        ClientTime = clientTime;
        ServerTime = serverTime;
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
        // Unlike the per-phase temperatures, the neutral-line temperature is a single value for
        // the whole cabinet.
        TemperatureN = temperatureN;
        ResidualCurrent = residualCurrent;
        // The daily peaks are copied as passed, not computed from the phase readings here, so the
        // caller is responsible for supplying correct running maxima.
        TodayMaxVoltage = todayMaxVoltage;
        TodayMaxTemperature = todayMaxTemperature;
        ActivePowerA = activePowerA;
        ActivePowerB = activePowerB;
        ActivePowerC = activePowerC;
    }
}
