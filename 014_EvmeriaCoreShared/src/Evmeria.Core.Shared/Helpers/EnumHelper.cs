using Evmeria.Core.Shared.Attributes;

namespace Evmeria.Core.Shared.Helpers;

public static class EnumHelper
{
    /// <summary>
    /// The code that <see cref="EnumInformationAttribute"/> gives the value, or its name when it has none.
    /// </summary>
    public static string GetCode(Enum value)
        => AttributeHelper.GetCustomAttribute<EnumInformationAttribute>(value, true)?.Code ?? value.ToString();

    /// <summary>
    /// The value named by <paramref name="value"/> (any case), or the enum's default value.
    /// </summary>
    public static TEnum TryParse<TEnum>(string? value) where TEnum : struct, Enum
        => Enum.TryParse<TEnum>(value, true, out var result) ? result : default;
}
