/*
 * Data for adding a cart item: the product branch office id, the quantity, the product name and an
 * OverrideQuantity flag.
 */
using System;

namespace TalvoDex.Mobile.Entity
{
    public class ShoppingCartAddItemRequest
    {
        public Guid ProductBranchOfficeId { get; set; }
        public int Quantity { get; set; }
        public string ProductName { get; set; }
        public bool OverrideQuantity { get; set; }
    }
}
