/*
 * Combines the toast and platform services with alert dialogs, popups, vibration, orientation
 * switches and an async IP address lookup.
 */
using Evmeria.Core.Network.Entity;
using Evmeria.Mobile.Core.Enums;

namespace Evmeria.Mobile.Core.Interfaces;

public interface IDeviceCommunicatorService : IToastService, IDevicePlatformService
{
    Task DisplayAlertAsync(string title, string message);
    Task DisplayAlertAsync(string title, string message, string cancel);
    /// <summary>
    /// The only DisplayAlertAsync overload that returns a result, a bool.
    /// </summary>
    Task<bool> DisplayAlertAsync(string title, string message, string accept, string cancel);
    /// <summary>
    /// Passing a bare null as acceptFunc is ambiguous against the Action overload below, so the
    /// compiler needs a cast.
    /// </summary>
    Task DisplayAlertAsync(string title, string message, string accept, string cancel, Func<Task> acceptFunc, Func<Task> cancelFunc = null);
    Task DisplayAlertAsync(string title, string message, string accept, string cancel, Action acceptFunc, Action cancelFunc = null);
    Task PopupAlertAsync(string title, string message);
    Task PopupAlertAsync(string title, string message, string acceptButtonText);
    Task PopupAlertAsync(string title, string message, string acceptButtonText, AlertType alertType);
    Task PopupAlertAsync(string title, string message, AlertType alertType);
    /// <summary>
    /// A call with a title, a message and two button texts binds here rather than to the next
    /// overload, because C# prefers the candidate that needs no default values.
    /// </summary>
    Task PopupAlertAsync(string title, string message, string acceptButtonText, string cancelButtonText);
    Task PopupAlertAsync(string title, string message, string acceptButtonText, string cancelButtonText, AlertType alertType = AlertType.Information);
    /// <summary>
    /// Only the callback type separates this overload from the next, so a bare null callback cannot
    /// pick between them.
    /// </summary>
    Task PopupAlertAsync(string title, string message, string acceptButtonText, string cancelButtonText = null, AlertType alertType = AlertType.Information, Func<Task> acceptCallback = null, Func<Task> cancelCallback = null, ImageSource alternativeImageSource = null, TextAlignment textAlignment = TextAlignment.Center);
    Task PopupAlertAsync(string title, string message, string acceptButtonText, string cancelButtonText = null, AlertType alertType = AlertType.Information, Action acceptCallback = null, Action cancelCallback = null, ImageSource alternativeImageSource = null, TextAlignment textAlignment = TextAlignment.Center);
    void Vibrate();
    /// <summary>
    /// The duration is given as a double or as a TimeSpan; the signature does not fix the double's
    /// unit.
    /// </summary>
    void Vibrate(double duration);
    void Vibrate(TimeSpan duration);
    void SetDefaultOrientation();
    void SetLandscapeOrientation();
    void SetPortraitOrientation();
    Task<DeviceIPAddressCollection> GetIPAddressesAsync();
}
