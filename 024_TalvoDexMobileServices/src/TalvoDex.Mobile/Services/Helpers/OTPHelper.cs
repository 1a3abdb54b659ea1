/*
 * Lets an object wait for one OTP string sent through MessagingCenter under a fixed key. On
 * Android it first starts the SMS retriever. GetTokenDevice returns the retriever's hash key on
 * Android and null on other platforms.
 */
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;

namespace TalvoDex.Mobile.Services.Helpers;

public static class OTPHelper
{
    static readonly string OtpMessageBodyKeywordSet = "ReceivedOTP";

    public static void Subscribe<TArgs>(this object subscriber, Action<string> callBack, ISMSServiceRetriever sMSServiceRetriever)
    {
        if (DeviceInfo.Platform == DevicePlatform.Android)
        {
            StartRetriverAndroid(sMSServiceRetriever);
        }

        // The sender type is string, so only messages sent as string under this key reach the
        // callback.
        MessagingCenter.Subscribe<string>(subscriber, OtpMessageBodyKeywordSet, a =>
        {
            callBack.Invoke(a);
            // The handler unsubscribes after the first message, so each Subscribe delivers at most
            // one OTP.
            UnSubscribe(subscriber);
        });
    }

    public static void UnSubscribe(this object subscriber)
    {
        MessagingCenter.Unsubscribe<string>(subscriber, OtpMessageBodyKeywordSet);
    }

    static void StartRetriverAndroid(ISMSServiceRetriever sMSServiceRetriever) => sMSServiceRetriever.StartSMSRetrieverReceiver();

    public static string GetTokenDevice(ISMSServiceRetriever sMSServiceRetriever)
    {
        if (DeviceInfo.Platform == DevicePlatform.Android)
        {
            sMSServiceRetriever.StartSMSRetrieverReceiver();
            return sMSServiceRetriever.GetHashKey();
        }

        // Callers on other platforms must expect null.
        return null;
    }
}
