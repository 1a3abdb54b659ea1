// Stand-in for CommunityToolkit.Maui (with MediaElement), written for TalvoDex.Mobile: only the members the project uses.
// Toasts and snackbars are reported to the host; a popup is shown as a modal page until it closes. No drawing.
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Hosting;
using CommunityToolkit.Maui.Core;

namespace CommunityToolkit.Maui
{
    public static class AppBuilderExtensions
    {
        /// <summary>
        /// Returns the builder unchanged, whereas the real toolkit registers its handlers and
        /// services here.
        /// </summary>
        public static MauiAppBuilder UseMauiCommunityToolkit(this MauiAppBuilder builder) => builder;

        public static MauiAppBuilder UseMauiCommunityToolkitMediaElement(this MauiAppBuilder builder) => builder;
    }
}

namespace CommunityToolkit.Maui.Core
{
    public enum ToastDuration
    {
        Short,
        Long
    }

    public interface IToast
    {
        Task Show(CancellationToken token = default);
    }

    public interface ISnackbar
    {
        Task Show(CancellationToken token = default);
    }

    public class SnackbarOptions
    {
        public Color? BackgroundColor { get; set; }
        public Color? TextColor { get; set; }
        public CornerRadius CornerRadius { get; set; }
        public Microsoft.Maui.Font Font { get; set; }
    }
}

namespace CommunityToolkit.Maui.Alerts
{
    public class Toast : IToast
    {
        public string Text { get; private init; } = string.Empty;

        /// <summary>
        /// Duration and text size are ignored, and Show only reports the text instead of displaying
        /// a toast.
        /// </summary>
        public static IToast Make(string message, ToastDuration duration = ToastDuration.Short, double textSize = 14) => new Toast { Text = message };

        public Task Show(CancellationToken token = default)
        {
            HostBridge.Report("toast", Text);
            return Task.CompletedTask;
        }
    }

    public class Snackbar : ISnackbar
    {
        public string Text { get; private init; } = string.Empty;

        public static ISnackbar Make(string message, Action? action = null, string actionButtonText = "OK", TimeSpan? duration = null,
            SnackbarOptions? visualOptions = null, IView? anchor = null) => new Snackbar { Text = message };

        public Task Show(CancellationToken token = default)
        {
            HostBridge.Report("snackbar", Text);
            return Task.CompletedTask;
        }
    }
}

namespace CommunityToolkit.Maui.Views
{
    /// <summary>A popup: shown as a modal page holding it, until <see cref="CloseAsync"/> gives its result.</summary>
    public class Popup : ContentView
    {
        private TaskCompletionSource<object?>? _result;

        public Color? Color { get; set; }

        public bool CanBeDismissedByTappingOutsideOfPopup { get; set; } = true;

        public async Task CloseAsync(object? result = null, CancellationToken token = default)
        {
            if (Parent is Page page)
            {
                await page.Navigation.PopModalAsync();
            }

            _result?.TrySetResult(result);
        }

        internal Task<object?> Open(Page owner)
        {
            _result = new TaskCompletionSource<object?>();
            // As in the toolkit, the popup takes the binding context of the page that shows it.
            // Shown as a dialog: the page below does not disappear.
            HostBridge.ShowOverlayAsync(new ContentPage { Content = this, BindingContext = owner.BindingContext });
            return _result.Task;
        }
    }

    public static class PopupExtensions
    {
        public static Task<object?> ShowPopupAsync(this Page page, Popup popup) => popup.Open(page);

        public static Task<object?> ShowPopupAsync<TPopup>(this Page page, TPopup popup) where TPopup : Popup => popup.Open(page);
    }

    public class MediaSource
    {
        public string? Path { get; private init; }

        public static MediaSource FromFile(string path) => new() { Path = path };
    }

    public class MediaElement : View
    {
        public MediaSource? Source { get; set; }

        /// <summary>Raised when the media is opened; nothing is played here, so it is never raised.</summary>
        public event EventHandler? MediaOpened;
    }
}
