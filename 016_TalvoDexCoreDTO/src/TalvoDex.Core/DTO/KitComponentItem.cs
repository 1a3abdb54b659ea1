/*
 * Pairs one dynamic kit component with the quantity chosen for it.
 */
namespace TalvoDex.Core.DTO
{
    public class KitComponentItem
    {
        public int Quantity { get; set; }
        public StoreCartDynamicKitComponentDTO DynamicKitComponent { get; set; }
    }
}
