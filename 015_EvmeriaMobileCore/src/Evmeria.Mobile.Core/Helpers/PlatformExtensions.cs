#nullable enable
namespace Evmeria.Mobile.Core
{
#if ANDROID
    using AndroidX.Core.View;
#endif
    using Evmeria.Mobile.Core;
    using Evmeria.Mobile.Core.Enums;
    using Microsoft.Maui.ApplicationModel;
    /// <summary>
    /// Represents all helper methods designed to simplify actions directed to current platform using maui api.
    /// </summary>
    public static class PlatformExtensions
    {
        private static int BackedBarColor;

        public static void SetFullScreen(this Evmeria.Mobile.Core.ContentPage contentPage)
        {
            try
            {
                if (contentPage.FullScreen.Equals(FullScreenType.Null))
                {
                    return;
                }
                var showStatus = contentPage.FullScreen.Equals(FullScreenType.None);
                var fullscreen = contentPage.FullScreen;

#if ANDROID
                if (Platform.CurrentActivity is var activity && activity != null && activity.Window != null)
                {
                    WindowCompat.SetDecorFitsSystemWindows(activity.Window, showStatus);
                    var controler = WindowCompat.GetInsetsController(activity.Window, activity.Window.DecorView);
                    activity.Window.Attributes.LayoutInDisplayCutoutMode = (showStatus) ? Android.Views.LayoutInDisplayCutoutMode.Default : Android.Views.LayoutInDisplayCutoutMode.ShortEdges;
                    controler.SystemBarsBehavior = (showStatus) ? WindowInsetsControllerCompat.BehaviorDefault : WindowInsetsControllerCompat.BehaviorShowTransientBarsBySwipe;
                    switch (fullscreen)
                    {
                        case FullScreenType.None:
                            activity.Window.SetNavigationBarColor(new Android.Graphics.Color(BackedBarColor));
                            controler.Show(WindowInsetsCompat.Type.SystemBars());
                            break;
                        case FullScreenType.EdgeToEdge:
                            controler.Hide(WindowInsetsCompat.Type.SystemBars());
                            break;
                        case FullScreenType.EdgeToEdgeWithNavigationBar:
                            BackedBarColor = activity.Window.NavigationBarColor;
                            activity.Window.SetNavigationBarColor(Android.Graphics.Color.Transparent);
                            controler.Hide(WindowInsetsCompat.Type.StatusBars());
                            controler.Show(WindowInsetsCompat.Type.NavigationBars());
                            break;
                    }
                }
#endif

            }
            catch (Exception)
            {
            }
        }
    }
}
