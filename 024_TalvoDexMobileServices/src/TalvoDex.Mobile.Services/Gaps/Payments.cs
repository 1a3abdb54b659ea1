namespace TalvoDex.Mobile.Services.Constants;

/// <summary>
/// Gap (missing from the first commit): the keys of the evidences that PaymentService hands to the Paymentez
/// payment services; they are the keys that <c>Evmeria.Mobile.Core.Evidences.PaymentezEvidence</c> checks.
/// </summary>
public static class Payments
{
    public const string AppClientCode = nameof(AppClientCode);

    public const string AppClientKey = nameof(AppClientKey);

    public const string TestMode = nameof(TestMode);

    public const string UserId = nameof(UserId);

    public const string UserEmail = nameof(UserEmail);

    public const string UserName = nameof(UserName);
}
