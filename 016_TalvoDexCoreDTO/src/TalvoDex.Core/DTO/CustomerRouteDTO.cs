/*
 * Ties one seller, one customer and one business unit together, optionally at a single customer
 * address. It holds a credit quota and the quota still available, lock and deleted flags, and the
 * visit periodicity and day. The Guid ids sit beside full BusinessUnit, Customer and Seller
 * objects that have no initialiser, so those objects stay null until assigned.
 */
using System;
using TalvoDex.Core.DTO.Entity;

namespace TalvoDex.Core.DTO
{
    public class CustomerRouteDTO
    {
        public Guid Id { get; set; }

        public Guid SellerId { get; set; }

        public Guid CustomerId { get; set; }

        public Guid BusinessUnitId { get; set; }

        /// <summary>
        /// Nullable, so a route can exist without an address id.
        /// </summary>
        public Guid? CustomerAddressId { get; set; }

        public decimal Quota { get; set; }

        public decimal AvailableQuota { get; set; }

        public bool IsLocked { get; set; }

        public bool IsDeleted { get; set; }

        public string CustomerAddressReferenceCode { get; set; }

        public string Periodicity { get; set; }

        public string VisitDay { get; set; }

        public BusinessUnitDTO BusinessUnit { get; set; }

        public CustomerDTO Customer { get; set; }

        public SellerDTO Seller { get; set; }

        /// <summary>
        /// Preformatted text for Quota and AvailableQuota. It is stored separately and not computed
        /// from the decimals.
        /// </summary>
        public string QuotaFormatted { get; set; }

        public string AvailableQuotaFormatted { get; set; }

        public decimal PositiveBalance { get; set; }
    }
}
