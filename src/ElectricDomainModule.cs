/*
 * Declares the domain module and the modules that ABP loads before it.
 */
using Volo.Abp.Domain;
using Volo.Abp.Modularity;

namespace Zalvotia.Ics.Electric;

[DependsOn(
    typeof(AbpDddDomainModule),
    typeof(ElectricDomainSharedModule)
)]
public class ElectricDomainModule : AbpModule
{

}
