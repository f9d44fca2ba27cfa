// Stand-in for ABP's Volo.Abp.MultiTenancy package, which the registry does not serve.
using System;

namespace Volo.Abp.MultiTenancy;

/// <summary>
/// An entity owned by a tenant; null is the host.
/// </summary>
public interface IMultiTenant
{
    Guid? TenantId { get; }
}
