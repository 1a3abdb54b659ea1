/*
 * Fronts whichever payment provider the settings select. The constructor asks the shared factory
 * for the provider service once, and every tokenization, view and acceptance call is then passed
 * to that service unchanged. Card-added events from the provider are raised again with this
 * service as the sender. Because the class is a singleton, the provider chosen at first
 * construction stays in use for the object's whole lifetime.
 */
using Evmeria.Core.IoC;
using Evmeria.Core.Shared.Attributes;
using Evmeria.Core.Shared.Enums;
using Evmeria.Mobile.Core.Entity;
using Evmeria.Mobile.Core.Interfaces;

namespace TalvoDex.Mobile.Shared.Models.Payments
{
    [RegisterDependency(Lifespan.Singleton)]
    public class PaymentService : IPaymentService, IPayment
    {
        #region Properties
        public IPaymentProviderService PaymentProviderService { get; }
        #endregion

        #region Events
        public event CardAddedHandler OnCardAdded;
        #endregion

        #region Constructors
        public PaymentService()
        {
            // An unsupported provider value makes the resolver throw here, so constructing this
            // service fails.
            PaymentProviderService = PaymentProviderFactory.Instance.GetInstance(PaymentsHelper.Provider);
            PaymentProviderService.OnCardAdded += PaymentProvider_OnCardAdded;
        }
        #endregion

        #region Events

        private void PaymentProvider_OnCardAdded(object sender, CardAddedArgs cardAddedArgs)
        {
            // Replaces the provider as the sender, so subscribers only ever see this service.
            OnCardAdded?.Invoke(this, cardAddedArgs);
        }
        #endregion

        #region Methods

        public async Task<TokenizeCardResponse> TokenizeCardAsync(TokenizeCardRequest tokenizedCardRequest)
        {
            return await PaymentProviderService.TokenizeCardAsync(tokenizedCardRequest);
        }

        public async Task DisplayCardTokenizationViewAsync()
        {
            await PaymentProviderService.DisplayCardTokenizationViewAsync();
        }

        public async Task<AcceptanceInfo> GetAccepetanceInfoAsync()
        {
            return await PaymentProviderService.GetAccepetanceInfoAsync();
        }
        #endregion
    }
}
