// Stand-in for .NET MAUI: STAND-IN ONLY, not a MAUI API. The hook between this stand-in (and the other UI stand-ins) and the console
// host that plays the phone: it reports alerts, action sheets, prompts, toasts and opened links, lets the host answer dialogs,
// and drives the app's lifecycle and the back button. No drawing or layout; written for TalvoDex.Mobile.
using Microsoft.Maui.Controls;

namespace Microsoft.Maui.Controls
{
    /// <summary>An alert shown by Page.DisplayAlert. Accept is null for a one-button alert.</summary>
    public sealed record AlertRequest(Page? Page, string? Title, string? Message, string? Accept, string? Cancel);

    /// <summary>An action sheet shown by Page.DisplayActionSheet.</summary>
    public sealed record ActionSheetRequest(Page? Page, string? Title, string? Cancel, string? Destruction, IReadOnlyList<string> Buttons);

    /// <summary>A text prompt shown by Page.DisplayPromptAsync.</summary>
    public sealed record PromptRequest(Page? Page, string? Title, string? Message, string? Accept, string? Cancel, string? Placeholder, string? InitialValue);

    /// <summary>What an unanswered action sheet returns.</summary>
    public enum ActionSheetDefault { FirstButton, Cancel, Destruction }

    /// <summary>
    /// STAND-IN ONLY (no such class in MAUI): the host's view of the app's dialogs and outside actions, and its lifecycle controls.
    /// Reporting: subscribe to <see cref="AlertShown"/>, <see cref="ActionSheetShown"/>, <see cref="PromptShown"/> and <see cref="Reported"/>
    /// (kinds "toast", "snackbar", "browser", "launcher", "share", "phone", "loading", "vibrate"... sent by any stand-in through <see cref="Report"/>).
    /// Answering: set <see cref="AlertAnswer"/> / <see cref="ActionSheetAnswer"/> / <see cref="PromptAnswer"/>; without them the defaults apply
    /// (<see cref="AlertDefaultAccept"/>, <see cref="ActionSheetDefaultChoice"/>, prompt returns its initial value).
    /// </summary>
    public static class HostBridge
    {
        /// <summary>The path of the binding that sets the property (the view model member an entry is bound to), if any.</summary>
        public static string? BindingPath(BindableObject target, BindableProperty property) => target.GetBinding(property)?.Path;

        /// <summary>Shows a page over the page on top without hiding it (its Disappearing and Appearing are not raised), as a dialog.</summary>
        public static Task ShowOverlayAsync(Page page) => Application.Current!.PushModal(page, overlay: true);

        public static event Action<AlertRequest>? AlertShown;
        public static event Action<ActionSheetRequest>? ActionSheetShown;
        public static event Action<PromptRequest>? PromptShown;
        /// <summary>Anything else shown or opened outside the page: (kind, text).</summary>
        public static event Action<string, string>? Reported;

        /// <summary>Answers an alert: true = accept, false = cancel. May wait (e.g. for the user's input).</summary>
        public static Func<AlertRequest, Task<bool>>? AlertAnswer { get; set; }
        /// <summary>Answers an action sheet with the text of the chosen button (or Cancel / Destruction).</summary>
        public static Func<ActionSheetRequest, Task<string?>>? ActionSheetAnswer { get; set; }
        /// <summary>Answers a prompt with the text typed, or null for cancel.</summary>
        public static Func<PromptRequest, Task<string?>>? PromptAnswer { get; set; }

        /// <summary>Default answer of a two-button alert when no AlertAnswer is set.</summary>
        public static bool AlertDefaultAccept { get; set; } = true;
        public static ActionSheetDefault ActionSheetDefaultChoice { get; set; } = ActionSheetDefault.FirstButton;

        /// <summary>Every report, in order, as "kind: text" (alerts included), for tests.</summary>
        public static List<string> History { get; } = new();

        public static void Report(string kind, string text)
        {
            lock (History) History.Add($"{kind}: {text}");
            Reported?.Invoke(kind, text);
        }

        internal static async Task<bool> ShowAlert(Page? page, string? title, string? message, string? accept, string? cancel)
        {
            var r = new AlertRequest(page, title, message, accept, cancel);
            lock (History) History.Add($"alert: {title} | {message} | {accept} | {cancel}");
            AlertShown?.Invoke(r);
            if (AlertAnswer != null) return await AlertAnswer(r);
            return accept != null && AlertDefaultAccept;
        }

        internal static async Task<string?> ShowActionSheet(Page? page, string? title, string? cancel, string? destruction, string[]? buttons)
        {
            var r = new ActionSheetRequest(page, title, cancel, destruction, buttons ?? Array.Empty<string>());
            lock (History) History.Add($"actionsheet: {title} | {string.Join(" / ", r.Buttons)} | {cancel} | {destruction}");
            ActionSheetShown?.Invoke(r);
            if (ActionSheetAnswer != null) return await ActionSheetAnswer(r);
            return ActionSheetDefaultChoice switch
            {
                ActionSheetDefault.Cancel => cancel,
                ActionSheetDefault.Destruction => destruction,
                _ => r.Buttons.Count > 0 ? r.Buttons[0] : cancel
            };
        }

        internal static async Task<string?> ShowPrompt(Page? page, string? title, string? message, string? accept, string? cancel, string? placeholder, string? initialValue)
        {
            var r = new PromptRequest(page, title, message, accept, cancel, placeholder, initialValue);
            lock (History) History.Add($"prompt: {title} | {message}");
            PromptShown?.Invoke(r);
            if (PromptAnswer != null) return await PromptAnswer(r);
            return initialValue;
        }

        /// <summary>Starts the app as the phone would: OnStart, then Appearing on the page on top.</summary>
        public static void Start(Application app) => app.SendStart();
        public static void Sleep(Application app) => app.SendSleep();
        public static void Resume(Application app) => app.SendResume();

        /// <summary>The page the user sees: the top modal page, else the main page, going down into navigation, tabbed and shell pages.</summary>
        public static Page? CurrentPage
        {
            get
            {
                var app = Application.Current;
                if (app == null) return null;
                Page? p = app.ModalPages.Count > 0 ? app.ModalPages[^1] : app.MainPage;
                while (p?.VisibleChild is { } child) p = child;
                return p;
            }
        }

        /// <summary>The system back button: the page may handle it; otherwise the top modal page or navigation page is popped. Returns false when nothing was left to go back to.</summary>
        public static async Task<bool> BackAsync()
        {
            var app = Application.Current;
            if (app == null) return false;
            Page? top = app.ModalPages.Count > 0 ? app.ModalPages[^1] : app.MainPage;
            if (top == null) return false;
            if (top.SendBackButtonPressed()) return true;
            if (app.ModalPages.Count > 0) { await app.PopModal(); return true; }
            return false;
        }
    }
}
