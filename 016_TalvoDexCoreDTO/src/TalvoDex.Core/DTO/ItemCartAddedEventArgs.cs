/*
 * Event arguments carrying the OrderItemDTO that was added to the cart.
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class ItemCartAddedEventArgs : EventArgs
    {
        #region Public Properties

        public OrderItemDTO OrderItemDTO { get; set; }

        #endregion
    }
}
