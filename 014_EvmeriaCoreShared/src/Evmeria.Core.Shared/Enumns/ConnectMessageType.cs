/*
 * Message direction with two values: Inbound is zero, Outbound is one.
 */
namespace Evmeria.Core.Shared.Enums;

public enum ConnectMessageType
{
    Inbound,
    Outbound
}
