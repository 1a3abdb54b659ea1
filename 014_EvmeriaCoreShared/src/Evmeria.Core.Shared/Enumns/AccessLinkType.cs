/*
 * Kinds of access link; Default is 0, the enum's default value.
 */
namespace Evmeria.Core.Shared.Enums;

public enum AccessLinkType
{
    Default,
    OneTimeUse
}
