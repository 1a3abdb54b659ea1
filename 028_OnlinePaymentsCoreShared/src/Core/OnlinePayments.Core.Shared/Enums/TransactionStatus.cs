/*
 * Lists transaction states with explicit numeric values 0 to 9, each tagged through
 * EnumInformation with a three-letter code and a status text. IsFinal treats TCS, TCA, TRJ and TAB
 * as final and the rest, including TDI, as not final.
 */
using Evmeria.Core.Shared.Attributes;

namespace OnlinePayments.Core.Shared
{
    public enum TransactionStatus
    {
        [EnumInformation("TCR", "CREATED")]
        TCR = 0,

        [EnumInformation("TCS", "SUCCESSFUL / APPROVED")]
        TCS = 1,

        [EnumInformation("TCE", "IN ERROR")]
        TCE = 2,

        [EnumInformation("TCA", "CANCELLED")]
        TCA = 3,

        [EnumInformation("TDU", "DUPLICATED")]
        TDU = 4,

        [EnumInformation("TCP", "PENDING")]
        TCP = 5,

        [EnumInformation("TRJ", "REJECTED")]
        TRJ = 6,

        [EnumInformation("TUD", "UNDEFINED")]
        TUD = 7,

        [EnumInformation("TAB", "ABANDONED")]
        TAB = 8,

        [EnumInformation("TDI", "DISPARITY")]
        TDI = 9
    }
}
