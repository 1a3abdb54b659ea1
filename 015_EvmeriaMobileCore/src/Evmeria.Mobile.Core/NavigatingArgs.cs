#nullable enable
namespace Evmeria.Mobile.Core
{
    /// <summary>
    /// Represents the arguments for the navigating event.
    /// </summary>
    public class NavigatingArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the name of the view where the navigation will go to.
        /// </summary>
        public string ToView { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the name of the view where the navigation is coming from.
        /// </summary>
        public string FromView { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the name of the navigation method applied to the application.
        /// </summary>
        public string Method { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the navigation parameters.
        /// </summary>
        public Evmeria.Core.Mvvm.INavigationParameters? NavigationParameters { get; set; }
    }
}
