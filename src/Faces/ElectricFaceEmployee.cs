/*
 * Audited, tenant-scoped entity that stores a single employee id per row, in addition to the
 * inherited audit fields.
 */
using System;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace Zalvotia.Ics.Electric.Faces;

/// <summary>
/// 人脸人员
/// </summary>
public class ElectricFaceEmployee : FullAuditedEntity<Guid>, IMultiTenant
{
    public Guid? TenantId { get; set; }

    /// <summary>
    /// 员工Id
    /// </summary>
    public Guid EmployeeId { get; set; }

    protected ElectricFaceEmployee()
    {
    }

    /// <summary>
    /// Nothing here prevents two rows with the same employeeId.
    /// </summary>
    public ElectricFaceEmployee(Guid id, Guid? tenantId, Guid employeeId) : base(id)
    {
        TenantId = tenantId;
        EmployeeId = employeeId;
    }
}
