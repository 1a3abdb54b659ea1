/*
 * Persistence actions numbered one to four; Create aliases Add.
 */
namespace Evmeria.Core.Shared.Enums;

public enum QueryPersistableAction
{
    Add = 1,
    Update = 2,
    Delete = 3,
    HardDelete = 4,
    Create = Add
}
