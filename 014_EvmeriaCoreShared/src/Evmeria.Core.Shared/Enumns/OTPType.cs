/*
 * Kinds of one-time password; Default is 0, the enum's default value.
 */
namespace Evmeria.Core.Shared.Enums;

public enum OTPType
{
    Default,
    ActivateAccount
}
