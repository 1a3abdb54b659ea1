namespace TalvoDex.Mobile.Converters;

/// <summary>
/// Reads a product's new (discount) price or discount percentage from a binding value: any number, or numeric text.
/// </summary>
internal static class Price
{
    public static decimal Amount(object? value) => value switch
    {
        null => 0m,
        decimal d => d,
        IConvertible c when value is not string => c.ToDecimal(System.Globalization.CultureInfo.InvariantCulture),
        _ => decimal.TryParse(value.ToString(), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out var p) ? p : 0m,
    };

    public static bool HasNewPrice(object? value) => Amount(value) > 0m;
}
