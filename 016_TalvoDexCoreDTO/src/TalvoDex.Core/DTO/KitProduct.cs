/*
 * A dynamic kit: its product information, the chosen component items and a total amount. The total
 * is stored as given, not summed from the components.
 */
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class KitProduct
    {
        public decimal TotalAmount { get; set; }
        public IEnumerable<KitComponentItem> KitComponentItems { get; set; }
        public StoreCartDynamicKitInformationDTO ProductInformation { get; set; }
    }
}
