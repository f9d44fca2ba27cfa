/*
 * Models an audited, tenant-scoped electric cabinet. It has a device number, an optional link to a
 * face device, a sort order and optional references to an alert setting and an SMS group.
 */
using System;
using System.ComponentModel.DataAnnotations;
using JetBrains.Annotations;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace Zalvotia.Ics.Electric.Clients;

/// <summary>
/// 电箱
/// </summary>
public class ElectricClient : FullAuditedEntity<Guid>, IMultiTenant
{
    public Guid? TenantId { get; set; }

    /// <summary>
    /// 电箱名称
    /// </summary>
    [MaxLength(256)]
    public string Name { get; set; }

    /// <summary>
    /// 电箱编号
    /// </summary>
    [MaxLength(256)]
    public string DeviceNo { get; set; }

    /// <summary>
    /// 人脸编号
    /// </summary>
    [MaxLength(256)]
    public string? FaceDeviceNo { get; set; }

    /// <summary>
    /// 人脸Id
    /// </summary>
    public Guid? FaceId { get; set; }

    /// <summary>
    /// 备注
    /// </summary>
    [MaxLength(2048)]
    public string? Remark { get; set; }

    /// <summary>
    /// 排序号
    /// </summary>
    public int Order { get; set; }
    
    /// <summary>
    /// 预警配置
    /// </summary>
    public Guid? AlertId { get; set; }

    /// <summary>
    /// 电箱位置
    /// </summary>
    [MaxLength(64)]
    public string? Position { get; set; }

    /// <summary>
    /// 短信组ID
    /// </summary>
    public Guid? MessageCenterGroupId { get; set; }

    /// <summary>
    /// Used by the ORM and by GetEmpty; it is protected, so application code must use the full
    /// constructor or GetEmpty.
    /// </summary>
    protected ElectricClient()
    {
    }

    public ElectricClient(Guid id, Guid? tenantId, string name, string deviceNo, string? faceDeviceNo, Guid? faceId, string? remark, int order, Guid? alertId, string? position, Guid? messageCenterGroupId) : base(id)
    {
        TenantId = tenantId;
        Name = name;
        DeviceNo = deviceNo;
        FaceDeviceNo = faceDeviceNo;
        FaceId = faceId;
        Remark = remark;
        Order = order;
        // A null AlertId leaves the cabinet without an alert setting reference.
        AlertId = alertId;
        Position = position;
        MessageCenterGroupId = messageCenterGroupId;
    }

    /// <summary>
    /// Returns an instance whose every property is at its default: Id is Guid.Empty, strings and
    /// nullable ids are null, and Order is 0. Callers must not treat it as a stored cabinet.
    /// </summary>
    public static ElectricClient GetEmpty()
    {
        return new ElectricClient();
    }
}
