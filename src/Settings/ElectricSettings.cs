/*
 * Holds the group name constant for this module's settings.
 */
namespace Zalvotia.Ics.Electric.Settings;

public static class ElectricSettings
{
    public const string GroupName = "Electric";
}
