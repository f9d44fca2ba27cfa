/*
 * Holds the connection string name, table prefix and schema used for this module's database
 * mapping.
 */
namespace Zalvotia.Ics.Electric;

public static class ElectricDbProperties
{
    public const string ConnectionStringName = "Electric";

    public static string DbTablePrefix { get; set; } = "Ics";

    public static string DbSchema { get; set; } = null;
}
