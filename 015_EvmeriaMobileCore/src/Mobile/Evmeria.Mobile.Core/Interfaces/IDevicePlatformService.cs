/*
 * Platform hooks to set the orientation and the status bar color, taking old and new colors, tint,
 * view name and trigger.
 */
using Evmeria.Mobile.Core.Enums;

namespace Evmeria.Mobile.Core.Interfaces;

public interface IDevicePlatformService
{
    void SetOrientation(DeviceOrientation deviceOrientation);

    void SetStatusBarColor(Microsoft.Maui.Graphics.Color previousColor, Microsoft.Maui.Graphics.Color newColor, bool darkStatusBarTint, string viewName, Caller caller);
}
