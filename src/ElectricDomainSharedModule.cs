using Volo.Abp.Modularity;

namespace Zalvotia.Ics.Electric;

/// <summary>
/// The electric module's shared part, loaded before ElectricDomainModule.
/// </summary>
public class ElectricDomainSharedModule : AbpModule
{

}
