/*
 * Kinds of system definition: Web (0, the default) or Mobile.
 */
namespace Evmeria.Core.Shared.Enums;

public enum SystemDefType
{
    Web,
    Mobile
}
