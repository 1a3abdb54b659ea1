/*
 * Payment methods, each with a display name and a three-letter code, numbered Cash 0 to
 * ManualPSESplit 9.
 */
using TalvoDex.Core.Shared.Attributes;

namespace TalvoDex.Core.Shared.Enums
{
    public enum PaymentMethodType
    {
        [PaymentMethod("Contra Entrega (Efectivo)", "EFE")]
        Cash = 0,
        [PaymentMethod("Tarjeta de Crédito", "TCR")]
        CreditCard,
        [PaymentMethod("PSE", "PSE")]
        BankTransfer,
        [PaymentMethod("Crédito", "CRE")]
        Credit,
        [PaymentMethod("Daviplata", "DAV")]
        DaviPlata,
        [PaymentMethod("Botón Bancolombia", "BCO")]
        BanColombia,
        [PaymentMethod("Nequi", "NEQ")]
        Nequi,
        [PaymentMethod("Baloto", "BAL")]
        Baloto,
        [PaymentMethod("Transferencia Bancaria", "TBM")]
        ManualBankTransfer,
        [PaymentMethod("PSE Dividido", "PSD")]
        ManualPSESplit,
        /// <summary>
        /// Card equals CreditCard, 1, and QuotasForJournals equals Credit, 3; neither alias has its
        /// own attribute.
        /// </summary>
        Card = CreditCard,
        QuotasForJournals = Credit
    }
}
