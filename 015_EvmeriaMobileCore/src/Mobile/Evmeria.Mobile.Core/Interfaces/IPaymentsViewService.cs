/*
 * Payments UI contract: Init takes an IEvidence, ShowCreditCardView opens the card view, and
 * OnCardAdded reports CardAddedArgs to subscribers.
 */
using Evmeria.Core.Shared;
using Evmeria.Mobile.Core.Entity;

namespace Evmeria.Mobile.Core.Interfaces;

public delegate void CardAddedHandler(object sender, CardAddedArgs cardAddedArgs);

public interface IPaymentsViewService
{
    #region events

    event CardAddedHandler OnCardAdded;

    #endregion events

    #region methods

    void Init(IEvidence evidence);

    void ShowCreditCardView();

    #endregion methods
}
