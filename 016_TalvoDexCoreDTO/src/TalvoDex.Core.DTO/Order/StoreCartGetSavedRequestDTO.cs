/*
 * Asks for a saved cart by customer address and branch office.
 */
using Evmeria.Core.Api;
using System;

namespace TalvoDex.Core.DTO
{
    public class StoreCartGetSavedRequestDTO : QueryPersistableRequestBase
    {
        public Guid CustomerAddressId { get; set; }

        public Guid BranchOfficeId { get; set; }
    }
}
