using Evmeria.Core.Shared;

namespace Evmeria.Mobile.Core.Evidences;

/// <summary>
/// Defines the content of a Generic Payment Evidences, that can be used with a Payment Service.
/// </summary>
public abstract class PaymentsEvidenceBase : Container<string>, IEvidence
{
    #region Constructors

    protected PaymentsEvidenceBase() { }

    ///<inheritdoc/>
    TValue? IEvidence.GetValue<TValue>(string key) where TValue : default => base.GetValue<TValue>(key);

    #endregion

    ///<inheritdoc/>
    public abstract (bool IsValid, string Message) IsValid();
}
