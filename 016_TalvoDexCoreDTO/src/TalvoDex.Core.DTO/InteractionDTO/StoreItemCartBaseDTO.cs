/*
 * Identifies one cart line and its quantity, limits, record and supplier. It is also the element
 * type for kit components.
 */
using System;
namespace TalvoDex.Core.DTO
{
    public class StoreItemCartBaseDTO
    {
        public Guid InternalId { get; set; }
        public int Quantity { get; set; }
        public Guid ProductBranchOfficeId { get; set; }
        public int MaxQuantity { get; set; }
        public int CustomerLimit { get; set; }
        public System.Guid RecordId { get; set; }
        public System.Guid SupplierId { get; set; }
    }
}
