/*
 * Holds who and where a cart belongs to: customer address, reference code, branch office, business
 * unit and identification. The Guid ids default to Guid.Empty when not set.
 */
using Evmeria.Core.Api;
using System;

namespace TalvoDex.Core.DTO
{
    public class StoreCartCustomerInformationDTO
    {
        public Guid CustomerAddressId { get; set; }

        public string CustomerReferenceCode { get; set; }

        public Guid BranchOfficeId { get; set; }

        public Guid BusinessUnitId { get; set; }

        public string Identification { get; set; }

        public StoreCartCustomerInformationDTO() { }
    }
}
