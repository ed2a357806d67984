/*
 * Settable global table-name prefix and schema: empty prefix and null schema by default.
 */
namespace Zalvotia.Ics.Blend;

public static class BlendDbProperties
{
    public static string DbTablePrefix { get; set; } = "";

    public static string DbSchema { get; set; } = null;
}
