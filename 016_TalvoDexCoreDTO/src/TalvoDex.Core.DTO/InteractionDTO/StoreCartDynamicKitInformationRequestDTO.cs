/*
 * Asks for a dynamic kit's details for one product branch office and customer address, sending the
 * kit as it currently sits in the cart.
 */
using Evmeria.Core.Api;
using System;

namespace TalvoDex.Core.DTO
{
    public class StoreCartDynamicKitInformationRequestDTO : QueryPersistableRequestBase
    {
        public Guid ProductBranchOfficeId { get; set; }
        public Guid CustomerAddressId { get; set; }
        public StoreItemCartDTO DynamicKit { get; set; }
    }
}
