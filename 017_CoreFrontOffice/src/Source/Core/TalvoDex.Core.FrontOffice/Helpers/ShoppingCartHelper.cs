/*
 * Copies recalculated values from a list of calculated cart items onto the matching items of an
 * existing shopping cart, changing the cart in place. Items are matched by InternalId. For each
 * match, the quantity, prices, limits and formatted strings are overwritten. Then the cart's
 * marking purchases for that product and the item's kit components are refreshed from the
 * calculated markings and components. Calculated entries with no matching cart item are ignored,
 * and nothing is added to or removed from the cart.
 */
using TalvoDex.Core.DTO;
using System.Collections.Generic;
using System.Linq;

namespace TalvoDex.Core.FrontOffice.Helpers
{
    public static class ShoppingCartHelper
    {
        /// <summary>
        /// Merges the items and shopping cart
        /// </summary>
        /// <param name="shoppingCart">Shopping cart</param>
        /// <param name="storeItemCartCalculatedList">Store item cart calculated list</param>
        public static void MergeShoppingCartItems(ShoppingCart shoppingCart, List<StoreItemCartCalculatedDTO> storeItemCartCalculatedList)
        {
            foreach (var item in storeItemCartCalculatedList)
            {
                // If the cart holds several items with the same InternalId, only the first one is
                // updated.
                var itemShoppingCart = shoppingCart.Items.FirstOrDefault(i => i.InternalId.Equals(item.InternalId));

                if (itemShoppingCart is not null)
                {
                    itemShoppingCart.Quantity = item.Quantity;
                    itemShoppingCart.Product.Price = item.Price;
                    itemShoppingCart.Product.NewPrice = item.NewPrice;
                    itemShoppingCart.Product.CustomerLimit = item.CustomerLimit;
                    itemShoppingCart.Product.MaxQuantity = item.MaxQuantity;
                    itemShoppingCart.PriceFormatted = item.PriceFormatted;
                    itemShoppingCart.NewPriceFormatted = item.NewPriceFormatted;
                    itemShoppingCart.TotalItemFormatted = item.TotalItemFormatted;

                    // Markings are linked to the cart item through its product Id, not its
                    // InternalId. A marking with no calculated counterpart keeps its previous
                    // quantity and costs.
                    foreach (MarkingPurchaseDTO marking in shoppingCart.MarkingPurchaseCollection.Where(
                        m => m.ProductBranchOfficeId.Equals(itemShoppingCart.Product.Id)))
                    {
                        var storeCartMarkingCalculatedDTO = item.MarkingsInformation.FirstOrDefault(m => m.InternalId.Equals(marking.Id));

                        if (storeCartMarkingCalculatedDTO is not null)
                        {
                            marking.Quantity = storeCartMarkingCalculatedDTO.Quantity;
                            marking.MarkingUnitValue = storeCartMarkingCalculatedDTO.Price;
                            marking.MarkingCost = storeCartMarkingCalculatedDTO.SubTotal;
                        }
                    }

                    foreach (var kit in item.Components)
                    {
                        // The null-conditional chain skips items that have no kit product or no
                        // component list. Components are matched on the dynamic component's
                        // InternalId.
                        var kitComponentItem = itemShoppingCart.KitProduct?.KitComponentItems?.FirstOrDefault(k => k.DynamicKitComponent.InternalId.Equals(kit.InternalId));

                        if (kitComponentItem is not null)
                        {
                            kitComponentItem.Quantity = kit.Quantity;
                            kitComponentItem.DynamicKitComponent.Price = kit.Price;
                        }
                    }
                }
            }
        }
    }
}
