/*
 * Defines an alert-threshold setting entity and the repository contract for it. Each measured
 * quantity (temperature, low voltage, high voltage, current, residual current) gets three numbered
 * thresholds, and the entity also holds SMS recipients, a message template and three timing
 * intervals. The repository adds a cache keyed by setting id with read, write and removal calls.
 * Saving through the base repository does not touch that cache, so code that edits or deletes a
 * setting must also reset or remove its cached entry, or GetCacheAsync can go on returning the old
 * copy.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;
using Zalvotia.Ics.Electric;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.Electric.Alerts;

/// <summary>
/// 预警配置
/// 注意：配置严格来说不属于设备的数据，一般用于多租户共享一套预警配置。这里我们让配置只属于某个租户。这样便于数据导出和导入
/// </summary>
[IgnoreMultiTenancy]
public class ElectricAlertSetting : FullAuditedEntity<Guid>, IMultiTenant
{
    /// <summary>
    /// Nullable and publicly settable. Under ABP's convention a null value marks host-level data
    /// rather than data for a tenant, and the type-level summary says each setting is meant to
    /// belong to one tenant.
    /// </summary>
    public Guid? TenantId { get; set; }

    /// <summary>
    /// 名称
    /// </summary>
    [MaxLength(64)]
    public string Name { get; set; }

    /// <summary>
    /// 触发温度升温指数1
    /// </summary>
    public double MaxTemperature1 { get; set; }

    /// <summary>
    /// 触发温度升温指数2
    /// </summary>
    public double MaxTemperature2 { get; set; }

    /// <summary>
    /// 触发温度升温指数3
    /// </summary>
    public double MaxTemperature3 { get; set; }

    /// <summary>
    /// 触发电压下限值1
    /// </summary>
    public double MinVoltage1 { get; set; }

    /// <summary>
    /// 触发电压下限值2
    /// </summary>
    public double MinVoltage2 { get; set; }

    /// <summary>
    /// 触发电压下限值3
    /// </summary>
    public double MinVoltage3 { get; set; }

    /// <summary>
    /// 触发电压上限值1
    /// </summary>
    public double MaxVoltage1 { get; set; }

    /// <summary>
    /// 触发电压上限值2
    /// </summary>
    public double MaxVoltage2 { get; set; }

    /// <summary>
    /// 触发电压上限值3
    /// </summary>
    public double MaxVoltage3 { get; set; }

    /// <summary>
    /// 触发最大电流1
    /// </summary>
    public double MaxCurrent1 { get; set; }

    /// <summary>
    /// 触发最大电流2
    /// </summary>
    public double MaxCurrent2 { get; set; }

    /// <summary>
    /// 触发最大电流3
    /// </summary>
    public double MaxCurrent3 { get; set; }

    /// <summary>
    /// 触发最大剩余电流1
    /// </summary>
    public double MaxResidualCurrent1 { get; set; }

    /// <summary>
    /// 触发最大剩余电流2
    /// </summary>
    public double MaxResidualCurrent2 { get; set; }

    /// <summary>
    /// 触发最大剩余电流3
    /// </summary>
    public double MaxResidualCurrent3 { get; set; }

    /// <summary>
    /// 备注
    /// </summary>
    [MaxLength(2048)]
    public string? Remark { get; set; }

    /// <summary>
    /// 短信通知
    /// </summary>
    [MaxLength(2048)]
    public string? MsnNumbers { get; set; }

    /// <summary>
    /// 短信模板
    /// </summary>
    [MaxLength(2048)]
    public string? MsgTemplate { get; set; }

    /// <summary>
    /// 拨打短信频率1 预警触发后多少秒后才开始发送告警，如：在5分钟后才开始告警，主要是防止短暂告警
    /// </summary>
    public int MsnInterval1 { get; set; }

    /// <summary>
    /// 拨打短信频率2 当漏电时，多少秒告警一次
    /// </summary>
    public int MsnInterval2 { get; set; }

    /// <summary>
    /// 拨打短信频率3 其它情况下多少秒告警一次
    /// </summary>
    public int MsnInterval3 { get; set; }

    /// <summary>
    /// Parameterless constructor for the ORM. It leaves every threshold and interval at zero and
    /// Name null, and is kept protected so application code goes through the full constructor.
    /// </summary>
    protected ElectricAlertSetting()
    {
    }

    /// <summary>
    /// All parameters are positional and most of them share the types double or int. Swapping two
    /// thresholds, for example maxVoltage1 and minVoltage1, still compiles and is stored without
    /// complaint, so named arguments are the safer way to call it.
    /// </summary>
    public ElectricAlertSetting(
        Guid id,
        Guid? tenantId,
        string name,
        double maxTemperature1,
        double maxTemperature2,
        double maxTemperature3,
        double minVoltage1,
        double minVoltage2,
        double minVoltage3,
        double maxVoltage1,
        double maxVoltage2,
        double maxVoltage3,
        double maxCurrent1,
        double maxCurrent2,
        double maxCurrent3,
        double maxResidualCurrent1,
        double maxResidualCurrent2,
        double maxResidualCurrent3,
        string? remark,
        string? msnNumbers,
        string? msgTemplate,
        int msnInterval1,
        int msnInterval2,
        int msnInterval3)
        : base(id)
    {
        TenantId = tenantId;
        Name = name;
        // The three levels of each measure are stored exactly as passed. Nothing here requires
        // level 1, 2 and 3 to be in ascending order, so any ordering the alert logic relies on
        // must be enforced by the caller.
        MaxTemperature1 = maxTemperature1;
        MaxTemperature2 = maxTemperature2;
        MaxTemperature3 = maxTemperature3;
        MinVoltage1 = minVoltage1;
        MinVoltage2 = minVoltage2;
        MinVoltage3 = minVoltage3;
        MaxVoltage1 = maxVoltage1;
        MaxVoltage2 = maxVoltage2;
        MaxVoltage3 = maxVoltage3;
        MaxCurrent1 = maxCurrent1;
        MaxCurrent2 = maxCurrent2;
        MaxCurrent3 = maxCurrent3;
        MaxResidualCurrent1 = maxResidualCurrent1;
        MaxResidualCurrent2 = maxResidualCurrent2;
        MaxResidualCurrent3 = maxResidualCurrent3;
        // Remark, phone numbers and template may be null. The MaxLength attributes are not checked
        // here, so an over-long string passes this constructor and fails only where validation or
        // the database applies the limit.
        Remark = remark;
        MsnNumbers = msnNumbers;
        MsgTemplate = msgTemplate;
        // The intervals are stored unchanged. No check keeps them positive, so zero or negative
        // values reach whatever schedules the SMS sends.
        MsnInterval1 = msnInterval1;
        MsnInterval2 = msnInterval2;
        MsnInterval3 = msnInterval3;
    }
}

/// <summary>
/// SetCacheAsync takes the key separately from the entity. Callers should pass the entity's own Id
/// so that GetCacheAsync and RemoveCacheAsync find the same entry.
/// </summary>
public interface IElectricAlertSettingRepository : IRepository<ElectricAlertSetting, Guid>
{
    /// <summary>
    /// 获取缓存数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    Task<ElectricAlertSetting> GetCacheAsync(Guid id);

    /// <summary>
    /// 移除缓存数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    Task RemoveCacheAsync(Guid id);

    /// <summary>
    /// 设置数据到缓存中
    /// </summary>
    /// <param name="entity"></param>
    /// <returns></returns>
    Task SetCacheAsync(Guid id, ElectricAlertSetting entity);
}
