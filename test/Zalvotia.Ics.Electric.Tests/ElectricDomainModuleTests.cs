/*
 * Checks that starting the domain module also loads its shared module.
 */
using System.Linq;
using Volo.Abp;
using Xunit;

namespace Zalvotia.Ics.Electric;

public class ElectricDomainModuleTests
{
    [Fact]
    public void Module_Starts_With_Its_Shared_Module()
    {
        using var application = AbpApplicationFactory.Create<ElectricDomainModule>();
        application.Initialize();

        Assert.Contains(application.Modules, module => module.Type == typeof(ElectricDomainSharedModule));
    }
}
