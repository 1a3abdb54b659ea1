// Stand-in for the phone, written for TalvoDex.Mobile: the platform services that Android's head registers, as this
// machine can give them. There is no SMS retriever here, so no code is ever read from a message; Firebase and CleverTap
// (analytics services) and Azure's push notification hub are not reached: events and registrations are dropped, and the
// CleverTap inbox is reported to the host.
using Evmeria.Core.Shared;
using Evmeria.Mobile.Core.Entity;
using Evmeria.Mobile.Core.Interfaces;
using Microsoft.Maui.Controls;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Clevertap;

namespace TalvoDex.Mobile.Host;

public sealed class MachineApiLevelOSService : IApiLevelOSService
{
    public string GetApiLevel() => Environment.OSVersion.Version.Major.ToString();
}

public sealed class NoSmsRetrieverService : ISMSService
{
    public string GetHashKey() => string.Empty;

    public void StartSMSRetriever() { }
}

public sealed class NoAnalyticsService : IFirebaseAnalyticsService, ICleverTapAnalyticsService, IClevertapService
{
    public Parameters Events { get; } = new();

    public Parameters Parameters { get; } = new();

    public void TrackEvent(string eventId, AnalyticsParameters parameters) { }

    public void SetUserId(string userId, AnalyticsParameters parameters) { }

    public void SetProfile(AnalyticsParameters parameters) { }

    public void ShowInbox() => HostBridge.Report("inbox", "CleverTap inbox");
}

public sealed class NoPushNotificationService : IPushNotificationService
{
    public Task AddRegistrationAsync(PushNotificationSettings pushNotificationSettings) => Task.CompletedTask;

    public void Init(PushNotificationSettings pushNotificationSettings) { }
}
