/*
 * Stores one face-recognition event: when it occurred, the device, the client and employee names
 * and codes, and URLs of the captured face image and the source image.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Zalvotia.Ics.Electric.Faces;

/// <summary>
/// 人脸识别记录表
/// </summary>
public class ElectricFaceRecord : Entity<Guid>, IMultiTenant
{
    public Guid? TenantId { get; set; }

    /// <summary>
    /// 记录时间
    /// </summary>
    public DateTime RecordTime { get; set; }

    /// <summary>
    /// 设备编号
    /// </summary>
    [MaxLength(64)]
    public string? DeviceNo { get; set; }

    /// <summary>
    /// 省份委托单位名称
    /// </summary>
    [MaxLength(64)]
    public string? ClientName { get; set; }

    /// <summary>
    /// 员工编号
    /// </summary>
    [MaxLength(64)]
    public string? EmployeeCode { get; set; }

    /// <summary>
    /// 人脸识别员工名称
    /// </summary>
    [MaxLength(64)]
    public string? EmployeeName { get; set; }

    /// <summary>
    /// 采集的人脸图片的 URL
    /// </summary>
    [MaxLength(256)]
    public string? FaceImageUrl { get; set; }

    /// <summary>
    /// 原始图片的 URL
    /// </summary>
    [MaxLength(256)]
    public string? SrcImageUrl { get; set; }

    protected ElectricFaceRecord()
    {
    }

    /// <summary>
    /// Every text field is nullable, so a record may hold only a time and a tenant. The MaxLength
    /// limits are not checked here but only where validation or the database enforces them.
    /// </summary>
    public ElectricFaceRecord(
        Guid id,
        Guid? tenantId,
        DateTime recordTime,
        string? deviceNo,
        string? clientName,
        string? employeeCode,
        string? employeeName,
        string? faceImageUrl,
        string? srcImageUrl) : base(id)
    {
        TenantId = tenantId;
        // Stored as passed, with no conversion between local time and UTC.
        RecordTime = recordTime;
        DeviceNo = deviceNo;
        ClientName = clientName;
        EmployeeCode = employeeCode;
        EmployeeName = employeeName;
        FaceImageUrl = faceImageUrl;
        SrcImageUrl = srcImageUrl;
    }
}
