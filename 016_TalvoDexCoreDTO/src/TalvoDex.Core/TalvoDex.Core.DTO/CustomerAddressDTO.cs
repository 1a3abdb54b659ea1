/*
 * Customer address with location, contact, branch office and credit data, plus navigation to its
 * customer, neighborhood, state and city. It derives from BindableBase, and IsSelected is its only
 * property set through SetProperty; the others are plain auto-properties.
 */
using System;
using Evmeria.Core.Mvvm;

namespace TalvoDex.Core.DTO
{
    public class CustomerAddressDTO : BindableBase
    {
        #region Private fields

        /// <summary>
        /// Backing field for IsSelected. It is private and written only by that property's setter
        /// through SetProperty.
        /// </summary>
        private bool _isSelected;

        #endregion

        #region Properties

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
        /// <summary>
        /// IsMain is a nullable bool here, so an address can leave the main flag unknown instead of
        /// false.
        /// </summary>
        public bool? IsMain { get; set; }
        public long? LocationIdentifier { get; set; }
        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value); }
        }
        public string BranchOfficeName { get; set; }
        public string DeliveryConsolidate { get; set; }
        public bool IsEditable { get; set; }
        /// <summary>
        /// State and City appear both as nested DTOs and as code strings, and this class does not
        /// keep the two in step.
        /// </summary>
        public StateDTO State { get; set; }
        public string StateCode { get; set; }
        public CityDTO City { get; set; }
        public string CityCode { get; set; }
        public string NeighborhoodCode { get; set; }
        public string CustomerGroup { get; set; }
        public bool HasCredit { get; set; }

        #endregion

        #region Relationships
        public CustomerDTO Customer { get; set; }
        public NeighborhoodDTO Neighborhood { get; set; }

        #endregion
    }
}
