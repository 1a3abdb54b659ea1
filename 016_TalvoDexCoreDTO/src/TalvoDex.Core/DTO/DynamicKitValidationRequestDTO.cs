/*
 * Dynamic kit validation request with the same cart-item list, also initialised empty.
 */
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class DynamicKitValidationRequestDTO
    {
        public List<StoreItemCartDTO> DynamicKitCollection { get; set; } = new List<StoreItemCartDTO>();
    }
}
