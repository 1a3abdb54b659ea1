using TalvoDex.Mobile.Shared;
using TalvoDex.Mobile.Shared.Resources;
using TalvoDex.Mobile.Shared.Services;
using Evmeria.Mobile.Core.Attributes;
using Evmeria.Core.Patterns;
using Evmeria.Mobile.Core.Services;
using Evmeria.Core.IoC;
using TalvoDex.Core.FrontOffice;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Resources;
using Microsoft.Maui.Handlers;
#if ANDROID
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Graphics;
#endif
using Microsoft.Maui.Graphics;
using TalvoDex.Mobile.Shared.Resources.Styles;

namespace TalvoDex.Mobile.App;

[ApplicationStartup(ServiceRegisterTypes = new[] { typeof(FrontOfficeServices), typeof(CustomerCacheService), typeof(Startup), typeof(StrategyService) }, ViewRegisterTypes = new[] { typeof(Shared.Views.MainView) }, ResourcesType = typeof(AppResources))]
public partial class App : Evmeria.Mobile.Core.Application
{
    public App()
    {
        InitializeComponent();

        Microsoft.Maui.Controls.Application.Current.UserAppTheme = AppTheme.Light;

#if ANDROID
        EntryHandler.Mapper.AppendToMapping("Entry", (handler, view) =>
        {
            handler.PlatformView.Background = null;
            handler.PlatformView.SetBackgroundColor(Android.Graphics.Color.Transparent);
            handler.PlatformView.BackgroundTintList = ColorStateList.ValueOf(Colors.Transparent.ToAndroid());
        });

        PickerHandler.Mapper.AppendToMapping("Picker", (handler, view) =>
        {
            handler.PlatformView.Background = null;
            handler.PlatformView.SetBackgroundColor(Android.Graphics.Color.Transparent);
            handler.PlatformView.BackgroundTintList = ColorStateList.ValueOf(Colors.Transparent.ToAndroid());
        });
#endif

        SearchBarHandler.Mapper.AppendToMapping("SearchBar", (handler, view) =>
        {
        });

        EntryHandler.Mapper.AppendToMapping("AutoFillControl", (handler, view) =>
        {
        });

        // Init application startup services
        Startup.Init();

        // Set main page
        NavigationService.SetRootPage(ViewNames.SplashView);
    }

    protected override void OnAppLinkRequestReceived(Uri uri)
    {
        base.OnAppLinkRequestReceived(uri);

        DependencyLocator.GetInstance<IAppLinkHandleService>().Received(uri);
    }
}
