/*
 * Registers no settings, because Define is left empty.
 */
using Volo.Abp.Settings;

namespace Zalvotia.Ics.Electric.Settings;

public class ElectricSettingDefinitionProvider : SettingDefinitionProvider
{
    public override void Define(ISettingDefinitionContext context)
    {
    }
}
