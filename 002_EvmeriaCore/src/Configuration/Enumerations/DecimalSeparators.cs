namespace Evmeria.Core.Configuration.Enumerations;

/// <summary>
/// Enumeration for decimal symbols.
/// </summary>
public enum DecimalSeparators : byte
{
    CommaAsDecimalSeparator,
    PointAsDecimalSeparator,
    Comma = CommaAsDecimalSeparator,
    Dot = PointAsDecimalSeparator,
}
