/*
 * Lists verification states with Spanish display texts.
 */
using System.ComponentModel;

namespace TalvoDex.Core.DTO.Enums;

public enum VerificationStatus
{
    [Description("")]
    None,
    [Description("Enviado")]
    Sent,
    [Description("Exitoso")]
    Successful,
    [Description("Fallo")]
    Failure,
    [Description("Código Expiró")]
    CodeExpired,
    /// <summary>
    /// Involved has no Description, and Valid equals Successful.
    /// </summary>
    Involved,
    Valid = Successful
}
