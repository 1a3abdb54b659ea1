/*
 * Holds a dynamic kit's cart items in a list that starts empty, not null.
 */
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class DynamicKitValidationDTO
    {
        public List<StoreItemCartDTO> DynamicKitCollection { get; set; } = new List<StoreItemCartDTO>();
    }
}
