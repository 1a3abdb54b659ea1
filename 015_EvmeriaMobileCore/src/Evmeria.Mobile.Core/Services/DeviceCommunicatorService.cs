/*
 * Routes user feedback and device calls to the UI framework and to a platform service. Alerts go
 * through whatever page is the main page at call time, either as native dialogs or as AlertControl
 * popups built on the main thread. Toasts and snackbars are also moved onto the main thread.
 * Vibration calls swallow every exception. Orientation and status-bar calls go to a platform
 * service resolved once in the constructor, and do nothing if none was resolved. The IP lookup
 * gathers a local and a remote result and reports failures to AppCenter without dropping either
 * result.
 */
using Evmeria.Core.Network.Entity;
using Evmeria.Core.Network.Helper;
using Evmeria.Core.Shared.Attributes;
using Evmeria.Core.Shared.Enums;
using Evmeria.Mobile.Core.Controls;
using Evmeria.Mobile.Core.Enums;
using Evmeria.Mobile.Core.Helpers;
using Evmeria.Mobile.Core.Interfaces;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using Microsoft.AppCenter.Crashes;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Evmeria.Mobile.Core.Services
{
    [RegisterDependency(Lifespan.Scoped)]
    public class DeviceCommunicatorService : IDeviceCommunicatorService
    {
        /// <summary>
        /// Button text used by the overloads whose caller gives no button text, such as
        /// DisplayAlertAsync(title, message) and PopupAlertAsync(title, message).
        /// </summary>
        private const string _DEFAULTCANCEL = "Ok";

        private readonly IDevicePlatformService _devicePlatformService;
        /// <summary>
        /// Font size handed to every toast; nothing in this class changes it.
        /// </summary>
        private double _toastTextSize = 14;

        /// <summary>
        /// Read again on each call, so a dialog opens on the main page current at that moment, not
        /// the one present at construction.
        /// </summary>
        private Page Page => Application.Current.MainPage;

        public DeviceCommunicatorService()
        {
            // DependencyService.Get returns null when no implementation is registered, which is
            // why the orientation and status-bar methods call it with ?.
            _devicePlatformService = DependencyService.Get<IDevicePlatformService>();
        }

        public Task DisplayAlertAsync(string title, string message)
        {
            return Page.DisplayAlert(title, message, _DEFAULTCANCEL);
        }
        public Task DisplayAlertAsync(string title, string message, string cancel)
        {
            return Page.DisplayAlert(title, message, cancel);
        }
        public Task<bool> DisplayAlertAsync(string title, string message, string accept, string cancel)
        {
            return Page.DisplayAlert(title, message, accept, cancel);
        }
        public async Task DisplayAlertAsync(string title, string message, string accept, string cancel, Func<Task> acceptCallback, Func<Task> cancelCallback = null)
        {
            // Only the callback for the chosen button runs; a null callback for that side means
            // nothing runs, and exceptions from an awaited callback reach the caller.
            var result = await Page.DisplayAlert(title, message, accept, cancel);

            if (result && acceptCallback != null)
            {
                await acceptCallback();
            }
            else if (!result && cancelCallback != null)
            {
                await cancelCallback();
            }
        }
        public async Task DisplayAlertAsync(string title, string message, string accept, string cancel, Action acceptCallback, Action cancelCallback = null)
        {
            // Same flow as the Func<Task> version, but the callbacks are synchronous and run
            // before the returned task completes.
            var result = await Page.DisplayAlert(title, message, accept, cancel);

            if (result && acceptCallback != null)
            {
                acceptCallback();
            }
            else if (!result && cancelCallback != null)
            {
                cancelCallback();
            }
        }

        public Task PopupAlertAsync(string title, string message)
        {
            // Each shorter overload fills in defaults and forwards. For example,
            // PopupAlertAsync(t, m) becomes ("Ok", string.Empty, AlertType.Information, no
            // callbacks) and ends in the Func<Task> overload.
            return PopupAlertAsync(title, message, _DEFAULTCANCEL);
        }
        public Task PopupAlertAsync(string title, string message, string acceptButtonText)
        {
            return PopupAlertAsync(title, message, acceptButtonText, string.Empty);
        }
        public Task PopupAlertAsync(string title, string message, string acceptButtonText, AlertType alertType)
        {
            return PopupAlertAsync(title, message, acceptButtonText, string.Empty, alertType);
        }
        public Task PopupAlertAsync(string title, string message, AlertType alertType)
        {
            // Passes null for both button texts, while the other short overloads pass string.Empty
            // as the cancel text; AlertControl decides how it treats each.
            return PopupAlertAsync(title, message, default(string), default(string), alertType);
        }
        public Task PopupAlertAsync(string title, string message, string acceptButtonText, string cancelButtonText)
        {
            return PopupAlertAsync(title, message, acceptButtonText, cancelButtonText, AlertType.Information);
        }
        public Task PopupAlertAsync(string title, string message, string acceptButtonText, string cancelButtonText, AlertType alertType = AlertType.Information)
        {
            // The explicitly typed default(Func<Task>) nulls make this call bind to the Func<Task>
            // overload rather than the Action one.
            return PopupAlertAsync(title, message, acceptButtonText, cancelButtonText, alertType, default(Func<Task>), default(Func<Task>));
        }
        public Task PopupAlertAsync(string title, string message, string acceptButtonText = null, string cancelButtonText = null, AlertType alertType = AlertType.Information, Func<Task> acceptCallback = null, Func<Task> cancelCallback = null, ImageSource alternativeImageSource = null, TextAlignment textAlignment = TextAlignment.Center)
        {
            // The popup is built and shown on the main thread even when called from a background
            // thread. The returned task follows the task from ShowFunctionAsync.
            return MainThread.InvokeOnMainThreadAsync(() =>
            {
                // A new AlertControl is created for each call and bound to the current main page.
                return new AlertControl(Page).ShowFunctionAsync(title, message, acceptButtonText, cancelButtonText, alertType, acceptCallback, cancelCallback, alternativeImageSource, textAlignment);
            });
        }
        public Task PopupAlertAsync(string title, string message, string acceptButtonText, string cancelButtonText = null, AlertType alertType = AlertType.Information, Action acceptCallback = null, Action cancelCallback = null, ImageSource alternativeImageSource = null, TextAlignment textAlignment = TextAlignment.Center)
        {
            // Action counterpart of the overload above; it differs only in calling
            // ShowActionAsync.
            return MainThread.InvokeOnMainThreadAsync(() =>
            {
                return new AlertControl(Page).ShowActionAsync(title, message, acceptButtonText, cancelButtonText, alertType, acceptCallback, cancelCallback, alternativeImageSource, textAlignment);
            });
        }

        public Task LongToastAsync(string message)
        {
            return ToastAsync(message, ToastDuration.Long);
        }
        public Task ShortToastAsync(string message)
        {
            return ToastAsync(message, ToastDuration.Short);
        }

        public Task LongSnackbarAsync(string message, Color backgroundColor = null, Color textColor = null)
        {
            // A long snackbar lasts 4 seconds and a short one 2. Null colours fall back to
            // defaults inside SnackbarAsync.
            var seconds = 4;

            return SnackbarAsync(message, seconds, backgroundColor, textColor);
        }
        public Task ShortSnackbarAsync(string message, Color backgroundColor = null, Color textColor = null)
        {
            var seconds = 2;

            return SnackbarAsync(message, seconds, backgroundColor, textColor);
        }

        public void Vibrate()
        {
            // Any failure, including an unsupported device, is swallowed, so callers cannot tell
            // whether the device vibrated.
            try
            {
                Vibration.Vibrate();
            }
            catch (FeatureNotSupportedException)
            {
                //Feature not supported on device
            }
            catch (Exception)
            {
                //Other error has occurred.
            }
        }
        public void Vibrate(double duration)
        {
            try
            {
                // Vibration.Vibrate(double) takes the duration in milliseconds, so 500 means half
                // a second.
                Vibration.Vibrate(duration);
            }
            catch (FeatureNotSupportedException ex)
            {
                //Feature not supported on device
            }
            catch (Exception ex)
            {
                //Other error has occurred.
            }
        }
        public void Vibrate(TimeSpan duration)
        {
            try
            {
                Vibration.Vibrate(duration);
            }
            catch (FeatureNotSupportedException ex)
            {
                //Feature not supported on device
            }
            catch (Exception ex)
            {
                //Other error has occurred.
            }
        }

        public async Task<DeviceIPAddressCollection> GetIPAddressesAsync()
        {
            var addresses = new DeviceIPAddressCollection();

            // The local lookup runs synchronously; the remote lookup is awaited afterwards, so the
            // two do not overlap.
            var localIpAddress = DeviceHelper.GetLocalIP();
            var remoteIpAddress = await DeviceHelper.GetRemoteIPAsync();

            if (localIpAddress.HasErrors)
            {
                // The tag value names which lookup failed, keeping local and remote failures apart
                // in crash reports.
                Crashes.TrackError(localIpAddress.Exception, new System.Collections.Generic.Dictionary<string, string> { { "DeviceHelper", "GetIPAddressesAsync-Local" } });
            }

            if (remoteIpAddress.HasErrors)
            {
                Crashes.TrackError(remoteIpAddress.Exception, new System.Collections.Generic.Dictionary<string, string> { { "DeviceHelper", "GetIPAddressesAsync-Remote" } });
            }

            // Both results are added even when they carry errors, always local first and then
            // remote. Consumers therefore get exactly two entries in that order.
            addresses.Add(localIpAddress);
            addresses.Add(remoteIpAddress);

            return addresses;
        }

        public void SetDefaultOrientation()
        {
            // Unspecified is passed to the platform service as the default orientation.
            SetOrientation(DeviceOrientation.Unspecified);
        }
        public void SetLandscapeOrientation()
        {
            SetOrientation(DeviceOrientation.Landscape);
        }
        public void SetPortraitOrientation()
        {
            SetOrientation(DeviceOrientation.Portrait);
        }
        public void SetOrientation(DeviceOrientation deviceOrientation)
        {
            // Does nothing when no platform service was resolved in the constructor.
            _devicePlatformService?.SetOrientation(deviceOrientation);
        }

        public void SetStatusBarColor(Color previousColor, Color newColor, bool darkStatusBarTint, string viewName, Caller caller)
        {
            // Forwards every argument unchanged; this class adds no status-bar logic.
            _devicePlatformService?.SetStatusBarColor(previousColor, newColor, darkStatusBarTint, viewName, caller);
        }

        private Task ToastAsync(string message, ToastDuration duration)
        {
            // Toast creation and display run on the main thread, with _toastTextSize applied to
            // every toast.
            return MainThread.InvokeOnMainThreadAsync(() =>
            {
                return Toast.Make(message, duration, _toastTextSize).Show();
            });
        }

        private Task SnackbarAsync(string message, double timeInSeconds, Color backgroundColor = null, Color textColor = null)
        {
            return MainThread.InvokeOnMainThreadAsync(() =>
            {
                var cts = new CancellationTokenSource();

                SnackbarOptions snackbarOptions = new SnackbarOptions
                {
                    BackgroundColor = backgroundColor is not null ? backgroundColor : ResourceHelper.PrimaryColor,
                    TextColor = textColor is not null ? textColor : Colors.White,
                    CornerRadius = new CornerRadius(10),
                    Font = Microsoft.Maui.Font.SystemFontOfSize(13),
                };

                // The seconds value becomes the display time, so LongSnackbarAsync's 4 gives a
                // four-second snackbar.
                TimeSpan duration = TimeSpan.FromSeconds(timeInSeconds);

                // No action delegate is supplied; the token from the local source is passed to
                // Show.
                return Snackbar.Make(message, null, string.Empty, duration, snackbarOptions).Show(cts.Token);
            });
        }
    }
}
