using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using Zalvotia.Ics.Electric.Enums;
using JetBrains.Annotations;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.MultiTenancy;

namespace Zalvotia.Ics.Electric.Alerts;

/// <summary>
/// 预警记录
/// </summary>
public class ElectricAlertRecord : Entity<Guid>, IMultiTenant
{
    /// <summary>
    /// Tenant of the alarm; it should match the cabinet identified by ClientId.
    /// </summary>
    public Guid? TenantId { get; set; }

    /// <summary>
    /// 电箱Id
    /// </summary>
    public Guid ClientId { get; set; }
    /// <summary>
    /// 预警开始事件
    /// </summary>
    public DateTime BeginTime { get; set; }

    /// <summary>
    /// 预警应结束时间时间
    /// </summary>
    public DateTime EndTime { get; set; }

    /// <summary>
    /// 预警类型
    /// </summary>
    public int AlertType { get; set; }

    /// <summary>
    /// 当初预警最大等级
    /// </summary>
    public int MaxAlertLevel { get; set; }

    /// <summary>
    /// 当初预警最大超出值
    /// </summary>
    public double MaxAlertValue { get; set; }

    /// <summary>
    /// 配置Id
    /// </summary>
    public Guid AlertId { get; set; }

    /// <summary>
    /// 配置名称
    /// </summary>
    [MaxLength(64)]
    public string AlertName { get; set; }

    /// <summary>
    /// 预警设置值1
    /// </summary>
    public double AlertSettingValue1 { get; set; }

    /// <summary>
    /// 预警设置值2
    /// </summary>
    public double AlertSettingValue2 { get; set; }

    /// <summary>
    /// 预警设置值3
    /// </summary>
    public double AlertSettingValue3 { get; set; }

    /// <summary>
    /// 是否已关闭
    /// </summary>
    public bool IsClosed { get; set; }

    /// <summary>
    /// 关闭者ID
    /// </summary>
    public Guid? CloserId { get; set; }

    /// <summary>
    /// 关闭者名称
    /// </summary>
    [MaxLength(64)]
    public string CloserName { get; set; }

    /// <summary>
    /// 关闭时间
    /// </summary>
    public DateTime? CloseTime { get; set; }

    /// <summary>
    /// 关闭说明
    /// </summary>
    [MaxLength(2048)]
    public string? CloseContent { get; set; }

    /// <summary>
    /// 短信上报的时间
    /// </summary>
    public DateTime SmsLastSendTime { get; set; }

    /// <summary>
    /// For ORM materialization only.
    /// </summary>
    protected ElectricAlertRecord()
    {
    }

    /// <summary>
    /// One alarm episode for a cabinet and alarm type. It keeps copies of the configuration name
    /// and the three threshold values at the time of the alarm, so later edits to
    /// ElectricAlertSetting do not change past records.
    /// </summary>
    public ElectricAlertRecord(
        Guid id,
        Guid? tenantId,
        Guid clientId,
        DateTime beginTime,
        DateTime endTime,
        int alertType,
        int maxAlertLevel,
        double maxAlertValue,
        Guid alertId,
        string alertName,
        double alertSettingValue1,
        double alertSettingValue2,
        double alertSettingValue3,
        bool isClosed,
        Guid? closerId,
        string closerName,
        DateTime? closeTime,
        string? closeContent,
        DateTime smsLastSendTime
    ) : base(id)
    {
        // AlertType is stored as int. The repository takes ElectricAlertType, so the enum values
        // become the persisted integers. Renumbering the enum would change how stored rows are
        // read.
        TenantId = tenantId;
        ClientId = clientId;
        BeginTime = beginTime;
        EndTime = endTime;
        AlertType = alertType;
        MaxAlertLevel = maxAlertLevel;
        MaxAlertValue = maxAlertValue;
        AlertId = alertId;
        AlertName = alertName;
        AlertSettingValue1 = alertSettingValue1;
        AlertSettingValue2 = alertSettingValue2;
        AlertSettingValue3 = alertSettingValue3;
        IsClosed = isClosed;
        CloserId = closerId;
        CloserName = closerName;
        CloseTime = closeTime;
        CloseContent = closeContent;
        // SmsLastSendTime is non-nullable, so a record must get a starting value when created. The
        // SMS interval checks compare against it.
        SmsLastSendTime = smsLastSendTime;
    }
}

/// <summary>
/// Contract for alarm records, including the upsert, close and report operations, plus a cache
/// keyed by cabinet and alarm type.
/// </summary>
public interface IElectricAlertRecordRepository : IRepository<ElectricAlertRecord, Guid>
{
    /// <summary>
    /// 更新预警记录,有则覆盖，无则新增
    /// </summary>
    /// <returns></returns>
    Task<ElectricAlertRecord> UpdateAlertRecordAsync(Guid? tenantId, Guid clientId, Guid alertId, [NotNull] string alertName, ElectricAlertType alertType, double newValue, double alertSettingValue1, double alertSettingValue2, double alertSettingValue3);

    /// <summary>
    /// 预警记录关闭
    /// </summary>
    /// <param name="id">Id</param>
    /// <param name="IsClose">是否关闭</param>
    /// <param name="CloserId">关闭人ID</param>
    /// <param name="closerName">关闭人</param>
    /// <param name="CloseTime">关闭时间</param>
    /// <param name="CloseContent">关闭说明</param>
    Task<ElectricAlertRecord> CloseAsync(Guid id, bool IsClose, Guid? CloserId, [NotNull] string closerName, DateTime? CloseTime, string? CloseContent);

    /// <summary>
    /// 获取所有的实体列表
    /// </summary>
    /// <param name="beginTime">开始时间</param>
    /// <param name="endTime">结束时间</param>
    /// <returns></returns>
    Task<List<ElectricAlertRecord>> GetAllListAsync(DateTime beginTime, DateTime endTime);

    /// <summary>
    /// 获取预警类型统计列表
    /// </summary>
    /// <param name="beginTime">开始时间</param>
    /// <param name="endTime">结束时间</param>
    /// <returns></returns>
    Task<List<Dtos.ElectricAlertTypeReport>> GetAlertTypeReportListAsync(DateTime beginTime, DateTime endTime);

    /// <summary>
    /// 获取预警级别统计列表
    /// </summary>
    /// <param name="beginTime">开始时间</param>
    /// <param name="endTime">结束时间</param>
    /// <returns></returns>
    Task<List<Dtos.ElectricAlertLevelReport>> GetAlertLevelReportListAsync(DateTime beginTime, DateTime endTime);

    /// <summary>
    /// Both cache calls are keyed by the cabinet id and the alarm type.
    /// </summary>
    Task<ElectricAlertRecord> GetCacheAsync(Guid clientId, ElectricAlertType alertType);
    Task SetCacheAsync(Guid clientId, ElectricAlertType alertType, ElectricAlertRecord entity);
}
