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
        CUSTOM = 3
    }
}
