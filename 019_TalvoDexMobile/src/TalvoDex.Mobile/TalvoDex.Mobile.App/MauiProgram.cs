using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using CommunityToolkit.Maui;
using Camera.MAUI;
using Telerik.Maui.Controls.Compatibility;
using Telerik.Licensing;
using FFImageLoading.Maui;
using Controls.UserDialogs.Maui;
using Microsoft.Maui.LifecycleEvents;
using CommunityToolkit.Mvvm.Messaging;
using TalvoDex.Mobile.Entity;
using Android.Content.Res;
using Android.Graphics;
using TalvoDex.Mobile.Services.Constants;
using ZXing.Net.Maui.Controls;
using TalvoDex.Mobile.App.Platforms.Android.Services;
using TalvoDex.Mobile.App.Platforms.Android.Services.Listners;

#if __ANDROID__
using Android.Gms.Extensions;
using GoogleApiAvailability = Android.Gms.Common.GoogleApiAvailability;
using static Android.Gms.Common.GoogleApiAvailabilityLight;
#endif

namespace TalvoDex.Mobile.App;

public static class MauiProgram
{
    static void HandleAppLink(string url)
    {
        if (Uri.TryCreate(url, UriKind.RelativeOrAbsolute, out var uri))
            Microsoft.Maui.Controls.Application.Current?.SendOnAppLinkRequestReceived(uri);
    }
}
