/*
 * Carries the identifiers a caller sends to ask for one product's store card detail.
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class ProductStoreCardDetailRequestDTO
    {
        public Guid ProductBranchOfficeId { get; set; }
        public Guid CustomerAddressId { get; set; }
        public Guid? ProductId { get; set; }
        public Guid? BranchOfficeId { get; set; }
    }
}
