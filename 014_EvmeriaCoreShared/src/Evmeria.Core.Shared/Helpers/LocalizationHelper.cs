/*
 * Keeps the application's culture. When that culture's enum value carries an
 * EnumInformationAttribute code, it also makes that code the default thread culture and UI
 * culture.
 */
using System.Globalization;
using Evmeria.Core.Shared.Attributes;
using Evmeria.Core.Shared.Enums;

namespace Evmeria.Core.Shared.Helpers;

/// <summary>
/// Holds the culture of the application, which every request carries.
/// </summary>
public static class LocalizationHelper
{
    private static Culture _culture = Culture.Default;

    public static void Init(string baseName, Type resourceType, Culture defaultCulture)
    {
        _culture = defaultCulture;
        var code = AttributeHelper.GetCustomAttribute<EnumInformationAttribute>(defaultCulture, true)?.Code;
        // Without a code, only the stored culture changes. An unknown code makes the CultureInfo
        // constructor throw after the culture has already been stored.
        if (string.IsNullOrEmpty(code).Equals(false))
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo(code!);
        }
    }

    public static Culture GetCulture() => _culture;
}
