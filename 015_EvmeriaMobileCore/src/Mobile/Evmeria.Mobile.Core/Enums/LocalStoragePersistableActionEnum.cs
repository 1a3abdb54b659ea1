/*
 * Add, update or delete action; no member equals the zero default.
 */
namespace Evmeria.Mobile.Core.Enums;

public enum LocalStoragePersistableActionEnum
{
    Add = 1,

    Update = 2,

    Delete = 3
}
