// Stand-in for ABP's Volo.Abp.Settings package, which the registry does not serve.
namespace Volo.Abp.Settings;

/// <summary>
/// What setting definition providers add their definitions to.
/// </summary>
public interface ISettingDefinitionContext
{
}
