/*
 * Card-scanning contract: StartCapture, a CardScanned event, and the card number, holder name,
 * expiry and CVV as read-only strings.
 */
namespace Evmeria.Mobile.Core.Interfaces;

public interface ICreditCardScanService
{
    #region definitions

    string CardNumber { get; }

    string CardHolderName { get; }

    string CardExpirationDate { get; }

    string CardCvv { get; }

    #endregion definitions

    #region events

    event EventHandler CardScanned;

    #endregion events

    #region methods

    void StartCapture();

    #endregion methods
}
