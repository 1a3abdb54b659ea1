using Evmeria.Core.Shared;

namespace Evmeria.Mobile.Core.Evidences;

/// <summary>
/// Defines the evidences that are required by the Payment Services of the Paymentez Partner.
/// </summary>
public class PaymentezEvidence : PaymentsEvidenceBase
{
    #region Private

    private const string _APPCODE = $"AppClientCode";
    private const string _APPKEY = $"AppClientKey";
    private const string _TESTMODE = $"TestMode";
    private const string _USERID = $"UserId";
    private const string _USEREMAIL = $"UserEmail";
    private const string _USERNAME = $"UserName";

    #endregion

    ///<inheritdoc/>
    public override (bool IsValid, string Message) IsValid()
    {
        //Validates that the mandatory keys are in the dictionary.
        bool isValid = ContainsKey(_APPCODE) && ContainsKey(_APPKEY) && ContainsKey(_TESTMODE)
                    && ContainsKey(_USERID) && ContainsKey(_USEREMAIL) && ContainsKey(_USERNAME);

        string message = isValid ? string.Empty : "The AppClientCode, AppClientKey and TestMode are mandatory evidences.";

        return new(isValid, message);
    }
}
