/*
 * Lists the supported payment methods, each tagged through EnumInformation with an uppercase code
 * string and a readable description.
 */
using Evmeria.Core.Shared.Attributes;
using System.Diagnostics.CodeAnalysis;

namespace OnlinePayments.Core.Shared
{
    /// <summary>
    ///Enumerator for types of payment methods 
    /// </summary>
    public enum PaymentMethod
    {
        /// <summary>
        /// As the first member with no explicit value, Undefined equals 0, so any unset
        /// PaymentMethod holds it.
        /// </summary>
        [EnumInformation("UNDEFINED", "Payment Method Undefined.")]
        Undefined,
        [EnumInformation("BANCOLOMBIA_TRANSFER", "Payment Method Bancolombia Transfer.")]
        BancolombiaTransfer,
        [EnumInformation("DAVIPLATA", "Payment Method Daviplata.")]
        Daviplata,
        [EnumInformation("NEQUI", "Payment Method Nequi.")]
        Nequi,
        [EnumInformation("CARD", "Payment Method Credit Card.")]
        Card
    }
}
