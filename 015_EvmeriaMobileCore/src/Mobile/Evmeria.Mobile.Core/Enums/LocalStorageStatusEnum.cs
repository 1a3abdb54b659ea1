/*
 * Local record status, with each member tagged with EnumInformation labels; no member is zero.
 */
using Evmeria.Core.Shared.Attributes;

namespace Evmeria.Mobile.Core.Enums;

public enum LocalStorageStatusEnum
{
    [EnumInformation("Pendiente", "Pendiente")]
    Pending = 1,

    [EnumInformation("Completado", "Completado")]
    Completed = 2,

    [EnumInformation("Error", "Error")]
    Error = 3
}
