#if ANDROID
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
#endif
using CommunityToolkit.Maui;
using Camera.MAUI;
using Telerik.Maui.Controls.Compatibility;
using FFImageLoading.Maui;
using Controls.UserDialogs.Maui;
using CommunityToolkit.Mvvm.Messaging;
using TalvoDex.Mobile.Entity;
#if ANDROID
using Android.Content.Res;
using Android.Graphics;
#endif
using TalvoDex.Mobile.Services.Constants;
#if ANDROID
using TalvoDex.Mobile.App.Platforms.Android.Services;
using TalvoDex.Mobile.App.Platforms.Android.Services.Listners;
#endif

#if __ANDROID__
using Android.Gms.Extensions;
using GoogleApiAvailability = Android.Gms.Common.GoogleApiAvailability;
using static Android.Gms.Common.GoogleApiAvailabilityLight;
#endif

namespace TalvoDex.Mobile.App;

public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {
        var builder = MauiApp.CreateBuilder();
        builder.UseMauiApp<App>()
               .UseMauiCommunityToolkit()
               .UseTelerik()
               .UseFFImageLoading();

        return builder.Build();
    }

    public static void HandleAppLink(string url)
    {
        if (Uri.TryCreate(url, UriKind.RelativeOrAbsolute, out var uri))
            Microsoft.Maui.Controls.Application.Current?.SendOnAppLinkRequestReceived(uri);
    }
}
