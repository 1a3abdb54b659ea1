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
    Both
}
