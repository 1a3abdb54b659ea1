/*
 * Request carrying customer address, order total and distributor reference code for available
 * payment methods.
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class PurchaseAvailablePaymentMethodRequestDTO
    {
        public Guid CustomerAddressId { get; set; }
        public decimal TotalOrder { get; set; }
		public string DistributorReferenceCode { get; set; }
	}
}
