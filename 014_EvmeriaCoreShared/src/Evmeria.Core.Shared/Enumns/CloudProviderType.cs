/*
 * Cloud providers, numbered explicitly from one, so zero matches no named member.
 */
namespace Evmeria.Core.Shared.Enums;

public enum CloudProviderType
{
    Azure = 1,
    Aws = 2,
    Google = 3
}
