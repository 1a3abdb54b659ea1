/*
 * Response that lists card entries. CreditCardCollectionResponseDTO wraps a list of
 * CreditCardItemResponseDTO, and each item is a flat set of string fields describing one card.
 */
using System.Collections.Generic;

namespace OnlinePayments.Core.DTO.CreditCard
{
    public class CreditCardCollectionResponseDTO : ResponseBase
    {
        /// <summary>
        /// Cards is not initialized here, so it stays null until a caller assigns a list.
        /// </summary>
        public List<CreditCardItemResponseDTO> Cards { get; set; }
    }

    public class CreditCardItemResponseDTO
    {
        public string CardBin { get; set; }

        public string CardStatus { get; set; }

        public string CardToken { get; set; }

        public string CardExpiryYear { get; set; }

        public string CardExpiryMonth { get; set; }

        public string CardTransactionReference { get; set; }

        public string CardType { get; set; }

        public string CardNumber { get; set; }

        public string CardHolderName { get; set; }
    }
}
