/*
 * Message styles 0 to 4 with Spanish descriptions. The mixed-case names are aliases, so Info and
 * Information both equal INFORMATION, 1, and Error equals ERROR, 2.
 */
using System.ComponentModel;

namespace TalvoDex.Core.Shared.Enums
{
    public enum UIMessageStyleEnum
    {
        [Description("Advertencia")]
        WARNING = 0,
        [Description("Información")]
        INFORMATION = 1,
        [Description("Error")]
        ERROR = 2,
        [Description("Custom")]
        CUSTOM = 3,
        [Description("Promocional")]
        Promotional = 4,
        Warning = WARNING,
        Information = INFORMATION,
        Info = INFORMATION,
        Error = ERROR,
        Custom = CUSTOM,
        CustomMessage = CUSTOM
    }
}
