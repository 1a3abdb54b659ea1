using System.Globalization;
using System.Reflection;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared.Attributes;
using TalvoDex.Core.Shared.Enums;
using TalvoDex.Mobile.Entity;

namespace TalvoDex.Mobile.Converters;

/// <summary>
/// The text of a payment method item: a saved card as "Visa - ****1234", a payment method by its name, a PaymentMethodType
/// (or its internal code) by its Spanish description ("PSE", "Tarjeta de Crédito"...).
/// </summary>
public class PaymentMethodConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) => value switch
    {
        CreditCardUI card => card.CreditCardInfoSelected,
        PaymentMethod method => method.PurchaseAvailablePaymentMethod?.Name,
        AvailablePaymentMethodDTO method => method.Name,
        PaymentMethodType type => Describe(type),
        string code => TypeOfCode(code) is { } type ? Describe(type) : code,
        _ => value?.ToString(),
    };

    public static string Describe(PaymentMethodType type)
        => typeof(PaymentMethodType).GetField(type.ToString())?.GetCustomAttribute<PaymentMethodAttribute>()?.Description ?? type.ToString();

    /// <summary>The PaymentMethodType whose internal code is the given one ("EFE", "TCR", "PSE"...), or null.</summary>
    public static PaymentMethodType? TypeOfCode(string? code)
        => string.IsNullOrWhiteSpace(code) ? null : Enum.GetValues<PaymentMethodType>().Cast<PaymentMethodType?>().FirstOrDefault(t =>
            string.Equals(typeof(PaymentMethodType).GetField(t.ToString()!)?.GetCustomAttribute<PaymentMethodAttribute>()?.InternalCode, code?.Trim(), StringComparison.OrdinalIgnoreCase));

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
}
