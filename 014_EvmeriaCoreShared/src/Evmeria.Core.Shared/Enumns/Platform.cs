/*
 * Target platforms numbered in order from zero, with All as the last value.
 */
namespace Evmeria.Core.Shared.Enums;

public enum Platform
{
    iOS,
    Android,
    Web,
    All
}
