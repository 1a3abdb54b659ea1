/*
 * Account categories, whose members take implicit values zero through four in order.
 */
namespace Evmeria.Core.Shared.Enums;

public enum AccountType
{
    Empty,
    Basic,
    Light,
    Full,
    Internal
}
