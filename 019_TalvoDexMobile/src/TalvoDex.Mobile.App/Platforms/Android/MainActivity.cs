/*
 * Hosts the MAUI app on Android. On creation the activity stores itself in a static field, forces
 * light mode and portrait, and sends three global exception sources to debug logging. It then
 * checks Google Play Services, starts a service, wires CleverTap's in-app and inbox listeners,
 * asks for notification permission and creates the notification channel. The CleverTap ID is read
 * only inside OnCreate, so ClevertapID stays null until an activity has been created.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using AndroidX.Core.App;
using AndroidX.Lifecycle;
using Microsoft.Maui.ApplicationModel;
using Android.Util;
using Android.Gms.Common;
using CleverTap;
using Com.Clevertap.Android.Sdk;
using Android.Telecom;
using Android.Content;
using Android.Gms.Extensions;
using TalvoDex.Mobile.App.Platforms.Android.Services;
using Android.Runtime;
using System.Collections.Generic;
using System;
using Android.Telephony;
using AndroidX.AppCompat.App;
using TalvoDex.Mobile.Services;


namespace TalvoDex.Mobile.App;


[Activity(Name = "eMotion.MainActivity")]
public class MainActivity : MauiAppCompatActivity, IInAppNotificationButtonListener, ICTInboxListener, IInboxMessageButtonListener
{
    static MainActivity instance;
    static string clevertapID;

    protected override void OnCreate(Bundle savedInstanceState)
    {
        // Assigned first so the static Instance accessor returns this running activity during the
        // rest of setup.
        instance = this;
        // DefaultNightMode is a static AppCompat setting, so light mode is forced app-wide, not
        // just for this activity.
        AppCompatDelegate.DefaultNightMode = AppCompatDelegate.ModeNightNo;
        RequestedOrientation = ScreenOrientation.Portrait;
        base.OnCreate(savedInstanceState);

        // Each handler only writes the exception text to the debug log and sets no Handled or
        // Observed flag.
        AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
        System.Threading.Tasks.TaskScheduler.UnobservedTaskException += TaskSchedulerOnUnobservedTaskException;
        AndroidEnvironment.UnhandledExceptionRaiser += AndroidEnvironmentOnUnhandledException;

        IsPlayServicesAvailable();

        Intent intent = new Intent(this, typeof(SMSBroadcastReceiver));
        StartService(intent);

        InitClevertapServices();

        RequestPostNotificationPermission();

        // RequestPermissions does not block, so the channel is created right after the request is
        // issued, not after the user answers it.
        TalvoDex.Mobile.App.Platforms.Android.Services.PushNotificationService.CreateNotificationChanel();
    }

    private void RequestPostNotificationPermission()
    {
        // POST_NOTIFICATIONS is a runtime permission only from API 33, so older versions return
        // without asking.
        if ((int)Build.VERSION.SdkInt < 33)
        {
            return;
        }

        string[] permissions = [Android.Manifest.Permission.PostNotifications];
        // The dialog is shown only when the permission is not yet granted, so later launches after
        // a grant skip it.
        if (CheckSelfPermission(Android.Manifest.Permission.PostNotifications) != Android.Content.PM.Permission.Granted)
        {
            RequestPermissions(permissions, 2023);
        }
    }
    
    /// <summary>
    /// Returns true only when GoogleApiAvailability reports Success. A user-resolvable error logs
    /// the library's error text; other failures and any thrown exception log a message and return
    /// false.
    /// </summary>
    bool IsPlayServicesAvailable()
    {
        try
        {
            int resultCode = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);
            if (resultCode != ConnectionResult.Success)
            {
                if (GoogleApiAvailability.Instance.IsUserResolvableError(resultCode))
                    Log.Debug(GetType().Name, GoogleApiAvailability.Instance.GetErrorString(resultCode));
                else
                {
                    Log.Debug(GetType().Name, "This device is not supported");
                }
                return false;
            }
            else
            {
                Log.Debug(GetType().Name, "Google Play Services is available.");
                return true;
            }
        }
        catch (Exception ex)
        {
            Log.Debug(GetType().Name, ex.Message);
            return false;
        }
    }

    void AndroidEnvironmentOnUnhandledException(object sender, RaiseThrowableEventArgs e)
    {
        Log.Debug(GetType().Name, e.Exception.Message);
    }

    void TaskSchedulerOnUnobservedTaskException(object sender, System.Threading.Tasks.UnobservedTaskExceptionEventArgs e)
    {
        Log.Debug(GetType().Name, e.Exception.Message);
    }

    void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
        Log.Debug(GetType().Name, e.ExceptionObject.ToString());
    }

    //Singleton
    public static MainActivity Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new MainActivity();
            }
            return instance;
        }
    }

    //This string variable holds clevertapID
    public static string ClevertapID
    {
        get { return clevertapID; }
    }

    private void InitClevertapServices()
    {
        SetClevertapID();
        InitInApp();
        InitInbox();
    }

    /// <summary>
    /// The default instance is looked up with the application context on every call rather than
    /// cached in a field.
    /// </summary>
    private CleverTapAPI GetClevertapInstance()
    {
        return CleverTapAPI.GetDefaultInstance(Android.App.Application.Context);
    }

    private void SetClevertapID()
    {
        clevertapID = GetClevertapInstance().CleverTapID;
    }

    public void InitInApp()
    {
        GetClevertapInstance().SetInAppNotificationButtonListener(this);
    }

    public void InitInbox()
    {
        // The listener is assigned before InitializeInbox so that the inbox callbacks below are
        // already registered when initialization reports back.
        var clevertapDefaultInstance = GetClevertapInstance();

        //CleverTap Inbox Initialization - 1
        clevertapDefaultInstance.CTNotificationInboxListener = this;

        //CleverTap Inbox Initialization - 2
        clevertapDefaultInstance.InitializeInbox();
    }

    //CleverTap Inbox Starts-3
    public void InboxDidInitialize()
    {
    }

    public void InboxMessagesDidUpdate()
    {
    }

    public void OnInboxButtonClick(IDictionary<string, string> p0)
    {
    }

    
    //Receives click actions from notifications sent as Custom KV.
    public void OnInAppButtonClick(IDictionary<string, string> p0)
    {
    }
}
