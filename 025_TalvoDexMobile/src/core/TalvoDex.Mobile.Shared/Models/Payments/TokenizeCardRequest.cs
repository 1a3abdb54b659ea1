/*
 * Bindable card form model. Number, Cvc, ExpirationDate and HolderName raise change notifications
 * through SetProperty, while ExpMonth and ExpYear are plain properties. WompiService maps these
 * fields into its tokenization request.
 */
using Evmeria.Core.Mvvm;

namespace TalvoDex.Mobile.Shared.Models.Payments;
public class TokenizeCardRequest : BindableBase
{
    public string Number
    {
        get => _number;
        set => SetProperty(ref _number, value);
    }

    public string Cvc
    {
        get => _cvc;
        set => SetProperty(ref _cvc, value);
    }

    /// <summary>
    /// Plain auto-properties: a binding does not see changes to ExpMonth or ExpYear.
    /// </summary>
    public string ExpMonth { get; set; }

    public string ExpYear { get; set; }

    public string ExpirationDate
    {
        get => _expirationDate;
        set => SetProperty(ref _expirationDate, value);
    }

    public string HolderName
    {
        get => _holderName;
        set => SetProperty(ref _holderName, value);
    }



    private string _number;
    private string _cvc;
    private string _holderName;
    private string _expirationDate;
}
