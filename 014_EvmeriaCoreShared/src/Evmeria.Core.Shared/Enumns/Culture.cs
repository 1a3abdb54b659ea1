/*
 * Cultures, each paired through EnumInformation with a culture code and a display name; Default
 * carries two empty strings.
 */
using Evmeria.Core.Shared.Attributes;

namespace Evmeria.Core.Shared.Enums;

public enum Culture
{
    [EnumInformation("", "")]
    Default,

    /// <summary>
    /// None is an alias of Default, so both share value zero and the same attribute data, and
    /// Enum.GetName or ToString may report either name for that value.
    /// </summary>
    None = Default,

    [EnumInformation("en-US", "English (United States)")]
    en_US,

    [EnumInformation("es-CO", "Spanish (Colombia)")]
    es_CO,

    [EnumInformation("es-SV", "Spanish (El Salvador)")]
    es_SV,

    [EnumInformation("es-ES", "Spanish (España)")]
    es_ES,

    [EnumInformation("es-PE", "Spanish (Perú)")]
    es_PE,

    [EnumInformation("es-AR", "Spanish (Argentina)")]
    es_AR,

    [EnumInformation("es-MX", "Spanish (Mexico)")]
    es_MX,

    [EnumInformation("es-EC", "Spanish (Ecuador)")]
    es_EC,

    [EnumInformation("es-CL", "Spanish (Chile)")]
    es_CL,

    [EnumInformation("es-PA", "Spanish (Panamá)")]
    es_PA,

    [EnumInformation("es-UY", "Spanish (Uruguay)")]
    es_UY,

    [EnumInformation("es-PY", "Spanish (Paraguay)")]
    es_PY
}
