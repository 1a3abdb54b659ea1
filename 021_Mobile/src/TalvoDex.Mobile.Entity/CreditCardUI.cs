/*
 * Wraps a saved card for checkout binding, tracking its selection and installment count and
 * deriving display text from both. Setting CreditCardInstallments also notifies
 * CreditCardInstallmentsFormatted, so bound views refresh both.
 */
using Evmeria.Core.Extensions;
using Evmeria.Core.Mvvm;
using OnlinePayments.Core.DTO.CreditCard;

namespace TalvoDex.Mobile.Entity;
public class CreditCardUI : BindableBase
{

    public CreditCardItemResponseDTO CardInfo { get; set; }
    private bool _isSelected;

    public bool IsSelected
    {
        get { return _isSelected; }
        set { SetProperty(ref _isSelected, value); }
    }

    /// <summary>
    /// Starts at 1, so the label shows "# Cuotas 1" before any choice.
    /// </summary>
    private int _creditCardInstallments = 1;

    public int CreditCardInstallments
    {
        get { return _creditCardInstallments; }
        // The formatted property has no field of its own, so without this extra notification bound
        // labels would keep stale text.
        set { SetProperty(ref _creditCardInstallments, value); OnPropertyChanged(nameof(CreditCardInstallmentsFormatted)); }
    }

    public string CreditCardInstallmentsFormatted
    {
        get
        {
            // A count of 0 or less gives an empty label.
            return CreditCardInstallments > 0
                ? $"# Cuotas {CreditCardInstallments}"
                : string.Empty;
        }
    }

    public string CreditCardInfoSelected
    {
        get
        {
            // Empty when there is no card or its type is null or empty.
            return CardInfo != null && CardInfo.CardType.IsNotNullOrEmpty()
                ? $"{CardInfo.CardType} - {CardInfo.CardNumber}"
                : string.Empty;
        }
    }


}
