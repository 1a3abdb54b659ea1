/*
 * Cart item that extends UIStoreCartItemBaseDTO with an optional dynamic kit and calculated
 * marking details.
 */
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class UIStoreCartItemDTO : UIStoreCartItemBaseDTO
    {
        public UIStoreCartDynamicKitDTO DynamicKit { get; set; }
        /// <summary>
        /// This list starts empty, while DynamicKit has no initialiser and stays null until it is
        /// set.
        /// </summary>
        public List<StoreCartMarkingCalculatedDTO> MarkingsInformation { get; set; } = new List<StoreCartMarkingCalculatedDTO>();
    }
}
