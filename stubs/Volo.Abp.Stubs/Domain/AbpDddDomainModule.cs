// Stand-in for ABP's Volo.Abp.Ddd.Domain package, which the registry does not serve.
using Volo.Abp.Modularity;

namespace Volo.Abp.Domain;

/// <summary>
/// The domain layer's module, so that modules depending on it load.
/// </summary>
public class AbpDddDomainModule : AbpModule
{
}
