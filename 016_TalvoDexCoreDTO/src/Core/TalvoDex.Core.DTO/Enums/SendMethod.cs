/*
 * Lists the ways a notification can be sent, with Spanish display texts on the four base values.
 */
using System.ComponentModel;

namespace TalvoDex.Core.DTO.Enums;

public enum SendMethod
{
    [Description("")]
    None,
    [Description("Correo electrónico")]
    Email,
    [Description("SMS")]
    SMS,
    [Description("Ambos")]
    Both,
    /// <summary>
    /// Each alias shares its target's numeric value, so ToString on such a value may return an
    /// alias name.
    /// </summary>
    ByBoth = Both,
    ByMobileAndMail = Both,
    SMSandEmail = Both,
    All = Both,
    EMAIL = Email,
    ByMail = Email,
    ByMobile = SMS
}
