/*
 * Flat record linking a customer to a seller. It holds the seller's id, name and phone, the visit
 * periodicity and day, and the reference code of the address the link covers.
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class CustomerInformationSellerRelatedDTO
    {
        public string ReferenceCode { get; set; }

        public Guid SellerId { get; set; }

        public string SellerName { get; set; }

        public string PhoneNumber { get; set; }

        public string Periodicity { get; set; }

        public string VisitDay { get; set; }

        public string CustomerAddressReferenceCode { get; set; }
    }
}
