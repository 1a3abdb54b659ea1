// Stand-in for Controls.UserDialogs.Maui, written for TalvoDex.Mobile: the loading mask is reported to the host.
using Microsoft.Maui.Controls;

namespace Controls.UserDialogs.Maui
{
    public enum MaskType
    {
        None,
        Clear,
        Black,
        Gradient
    }

    public interface IUserDialogs
    {
        void ShowLoading(string? title = null, MaskType? maskType = null);

        void HideHud();
    }

    public class UserDialogs : IUserDialogs
    {
        public static IUserDialogs Instance { get; } = new UserDialogs();

        /// <summary>
        /// This stub ignores maskType and shows no loading overlay, unlike the library; it only
        /// reports the title to the host.
        /// </summary>
        public void ShowLoading(string? title = null, MaskType? maskType = null) => HostBridge.Report("loading", title ?? string.Empty);

        public void HideHud() => HostBridge.Report("loading-hidden", string.Empty);
    }
}
