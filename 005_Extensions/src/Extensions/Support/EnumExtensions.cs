/*
 * Returns an enum value's declared name, looked up against its runtime enum type.
 */
namespace Evmeria.Core.Extensions;
public static class EnumExtensions
{
    public static string GetName(this Enum enumeration)
        => Enum.GetName( enumeration.GetType(), enumeration );
}
