/*
 * Android application class that registers CleverTap's activity lifecycle callback while the
 * application object is constructed, then hands MAUI setup to MauiProgram.CreateMauiApp.
 */
using System;
using Android.App;
using Android.Runtime;
using Com.Clevertap.Android.Sdk;
using Microsoft.Maui;
using Microsoft.Maui.Hosting;
using CommunityToolkit.Maui;
using Telerik.Licensing;
using Telerik.Maui.Controls.Compatibility;
using CleverTap;
using FFImageLoading.Maui;

namespace TalvoDex.Mobile.App;

[Application]
public class MainApplication : MauiApplication
{
    public MainApplication(IntPtr handle, JniHandleOwnership ownership)
        : base(handle, ownership)
    {
        ActivityLifecycleCallback.Register(this);
    }

    protected override MauiApp CreateMauiApp() => MauiProgram.CreateMauiApp();
}
