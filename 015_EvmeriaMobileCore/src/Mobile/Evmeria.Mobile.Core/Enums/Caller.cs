/*
 * Identifies which trigger made a call; Na is zero and is the default.
 */
namespace Evmeria.Mobile.Core.Enums;

public enum Caller
{
    Na = 0,

    PropertyChanged = 1,

    Appearing = 2,

    Disappearing = 3,
}
