/*
 * Holds a priced marking: id, quantity, unit price and a SubTotal supplied already computed.
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class StoreCartMarkingCalculatedDTO
    {
        public System.Guid InternalId { get; set; }
        public int Quantity { get; set; }
        public decimal Price { get; set; }
        public System.Decimal SubTotal { get; set; }
    }
}
