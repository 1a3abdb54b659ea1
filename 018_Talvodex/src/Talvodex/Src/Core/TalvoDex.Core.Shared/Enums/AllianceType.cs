/*
 * Lists the alliances, each with a Description equal to its name; values run from Jalleno 0 to
 * Default 4.
 */
using System.ComponentModel;

namespace TalvoDex.Core.Shared.Enums
{
    public enum AllianceType
    {
        [Description("Jalleno")]
        Jalleno,
        [Description("Moviired")]
        Moviired,
        [Description("OffCorss")]
        OffCorss,
        [Description("Samsung")]
        Samsung,
        [Description("Default")]
        Default
    }
}
