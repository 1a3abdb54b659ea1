/*
 * Screen display modes; Null is the zero default and is distinct from None. Full, FullScreen and
 * True alias EdgeToEdge.
 */
namespace Evmeria.Mobile.Core.Enums;

public enum FullScreenType
{
    Null = 0,

    None = 1,

    EdgeToEdge = 2,

    EdgeToEdgeWithNavigationBar = 3,
    TransparentLoginView = 4,
    DisableBlockHardwareButtons = 5,
    Full = EdgeToEdge,
    FullScreen = EdgeToEdge,
    True = EdgeToEdge,
    Modal = EdgeToEdgeWithNavigationBar
}
