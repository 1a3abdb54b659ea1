using Evmeria.Mobile.Core.Interfaces;

namespace TalvoDex.Mobile.Shared.Models.Payments
{
    public interface IPayment
    {
        event CardAddedHandler OnCardAdded;

        /// <summary>
        /// Tokenize the card in order the user can store it for futher uses
        /// </summary>
        /// <param name="tokenizeCardRequest"></param>
        /// <returns>
        /// TokenizeCardResponse that contains the result of the tokenization.
        /// </returns>
        Task<TokenizeCardResponse> TokenizeCardAsync(TokenizeCardRequest tokenizeCardRequest);
        Task DisplayCardTokenizationViewAsync();
        Task<AcceptanceInfo> GetAccepetanceInfoAsync();
    }
}
