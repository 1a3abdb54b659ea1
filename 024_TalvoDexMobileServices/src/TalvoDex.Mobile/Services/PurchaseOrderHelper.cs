/*
 * Computes an order item's total as its quantity times NewPrice, or times Price when NewPrice is
 * zero.
 */
using TalvoDex.Core.DTO;

namespace TalvoDex.Mobile.Services
{
    public static class PurchaseOrderHelper
    {
        public static decimal GetTotalItem(OrderItemDTO item) => (decimal)item.Quantity * ((!item.Product.NewPrice.Equals(decimal.Zero)) ? item.Product.NewPrice : item.Product.Price);
    }
}
