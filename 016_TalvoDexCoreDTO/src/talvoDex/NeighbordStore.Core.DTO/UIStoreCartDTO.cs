/*
 * Shopping cart as shown to the client. It holds its ids, the positive balance and minimum order
 * amounts with their formatted text, unavailable products as one string, subtotals, cart items and
 * user messages.
 */
using System;
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class UIStoreCartDTO
    {
        public Guid Id { get; set; }
        public string ClientCartId { get; set; }
        public decimal PositiveBalanceAmount { get; set; }
        public string PositiveBalanceAmountFormatted { get; set; }
        public decimal MinimumOrderAmount { get; set; }
        public string MinimumOrderAmountFormatted { get; set; }
        public string UnAvailableProducts { get; set; }
        /// <summary>
        /// SubTotals and both lists are initialised when the cart is created, so a new cart starts
        /// with an empty subtotal object and empty lists rather than nulls.
        /// </summary>
        public OrderSubtotalsDTO SubTotals { get; set; } = new OrderSubtotalsDTO();

        public List<UIStoreCartItemDTO> StoreItemCartCollection { get; set; } = new List<UIStoreCartItemDTO>();

        public List<StoreCartUiUserMessageDTO> UIMessageUserCollection { get; set; } = new List<StoreCartUiUserMessageDTO>();
    }
}
