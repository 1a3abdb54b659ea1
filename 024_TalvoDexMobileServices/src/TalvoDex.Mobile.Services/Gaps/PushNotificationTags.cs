namespace TalvoDex.Mobile.Services.Constants;

/// <summary>
/// Gap (missing from the first commit): the names of the push-notification tags that PushNotificationHelper registers
/// for the device (the application, the guest or the user, and the user's site, business unit and system).
/// </summary>
public static class PushNotificationTags
{
    public const string Application = nameof(Application);

    public const string NotLoggedUser = nameof(NotLoggedUser);

    public const string User = nameof(User);

    public const string BranchOffice = nameof(BranchOffice);

    public const string BusinessUnit = nameof(BusinessUnit);

    public const string BranchOfficeBusinessUnit = nameof(BranchOfficeBusinessUnit);

    public const string SystemName = nameof(SystemName);
}
