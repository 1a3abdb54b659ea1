/*
 * Message receive modes, numbered explicitly as one and two.
 */
namespace Evmeria.Core.Shared.Enums;

public enum ReceiveModeType
{
    PeekLock = 1,
    ReceiveAndDelete = 2
}
