/*
 * Asks for one product's cart information by product branch office and customer address.
 */
using Evmeria.Core.Api;
using System;

namespace TalvoDex.Core.DTO
{
    public class StoreCartProductInformationRequestDTO : QueryPersistableRequestBase
    {
        public Guid ProductBranchOfficeId { get; set; }
        public Guid CustomerAddressId { get; set; }
    }
}
