/*
 * Requested screen orientation; Unspecified is the zero default.
 */
namespace Evmeria.Mobile.Core.Enums;

public enum DeviceOrientation
{
    Unspecified = 0,

    Landscape = 1,

    Portrait = 2
}
