/*
 * Persistable request carrying the order, customer address and branch office identifiers used to
 * replicate a store cart.
 */
using Evmeria.Core.Api;
using System;

namespace TalvoDex.Core.DTO
{
    public class ReplicateStoreCartRequestDTO : QueryPersistableRequestBase
    {
        public Guid OrderId { get; set; }
        public Guid CustomerAddressId { get; set; }
        public Guid BranchOfficeId { get; set; }
    }
}
