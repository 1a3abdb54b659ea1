/*
 * Holds a dynamic kit's quantity limits and notes. DynamicKitComponents starts as an empty list,
 * so a kit with no components reads as empty rather than null unless a caller sets it to null.
 */
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class StoreCartDynamicKitDTO
    {
        public int FixedQuantity { get; set; }
        public int OptionalQuantity { get; set; }
        public int MaxQuantity { get; set; }
        public string Observations { get; set; }
        public List<StoreCartDynamicKitComponentDTO> DynamicKitComponents { get; set; } = new List<StoreCartDynamicKitComponentDTO>();
    }
}
