/*
 * Address record with the same fields as CustomerAddressDTO except IsSelected and the Customer
 * navigation, plus an extra Principal flag. It derives from no base class and declares no events,
 * so it has no change-notification members.
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class CustomerAddressInformationDTO
    {
        public Guid Id { get; set; }
        public string ReferenceCode { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Address { get; set; }
        public string PhoneNumber { get; set; }
        public string MobileNumber { get; set; }
        public Guid CustomerId { get; set; }
        public Guid BranchOfficeId { get; set; }
        public decimal Latitude { get; set; }
        public decimal Longitude { get; set; }
        public string PostalCode { get; set; }
        public Guid NeighborhoodId { get; set; }
        public bool IsLocked { get; set; }
        public bool IsDeleted { get; set; }
        public string Email { get; set; }
        public string PaymTerm { get; set; }
        public decimal PositiveBalance { get; set; }
        public bool? IsMain { get; set; }
        public long? LocationIdentifier { get; set; }
        public string BranchOfficeName { get; set; }
        public string DeliveryConsolidate { get; set; }
        public bool IsEditable { get; set; }
        public StateDTO State { get; set; }
        public string StateCode { get; set; }
        public CityDTO City { get; set; }
        public string CityCode { get; set; }
        public string NeighborhoodCode { get; set; }
        public string CustomerGroup { get; set; }
        public bool HasCredit { get; set; }
        /// <summary>
        /// Principal is a plain bool that sits alongside the nullable IsMain, so the two flags can
        /// hold different values.
        /// </summary>
        public bool Principal { get; set; }

        #region Relationships          
        /// <summary>
        /// Neighborhood is the only navigation property here; there is no Customer reference.
        /// </summary>
        public NeighborhoodDTO Neighborhood { get; set; }
        #endregion
    }
}
