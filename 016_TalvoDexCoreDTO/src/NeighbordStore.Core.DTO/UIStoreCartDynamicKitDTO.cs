/*
 * Dynamic kit attached to a cart item: fixed and optional quantity counts, observation text and
 * its components.
 */
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class UIStoreCartDynamicKitDTO
    {        
        public int FixedQuantity { get; set; }
        public int OptionalQuantity { get; set; }
        public string Observations { get; set; }
        /// <summary>
        /// The list starts empty, so components can be added without a null check.
        /// </summary>
        public List<UIStoreCartDynamicKitComponentDTO> DynamicKitComponents { get; set; } = new List<UIStoreCartDynamicKitComponentDTO>();
    }
}
