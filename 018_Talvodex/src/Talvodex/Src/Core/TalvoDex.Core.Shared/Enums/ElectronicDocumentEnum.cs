/*
 * Electronic document kinds with Spanish descriptions: Invoice 0, CreditNote 1, DebitNote 2.
 */
using System.ComponentModel;

namespace TalvoDex.Core.Shared.Enums
{
    public enum ElectronicDocumentEnum
    {
        [Description("Factura")]
        Invoice = 0,
        [Description("Nota Crédito")]
        CreditNote = 1,
        [Description("Nota Débito")]
        DebitNote = 2,
    }
}
