using System;

namespace TalvoDex.Mobile.Entity
{
    public class CategoriesNavigationInformation
    {
        /// <summary>
        /// Id viene el nodo superior de navegacion
        /// </summary>
        public Guid ParentDestinyId { get; set; }

        /// <summary>
        /// Id del nodo actual 
        /// </summary>
        public Guid DestinyId { get; set; }
    }
}
