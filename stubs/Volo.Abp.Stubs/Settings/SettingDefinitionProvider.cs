// Stand-in for ABP's Volo.Abp.Settings package, which the registry does not serve.
namespace Volo.Abp.Settings;

/// <summary>
/// A module's setting definitions.
/// </summary>
public abstract class SettingDefinitionProvider
{
    public abstract void Define(ISettingDefinitionContext context);
}
