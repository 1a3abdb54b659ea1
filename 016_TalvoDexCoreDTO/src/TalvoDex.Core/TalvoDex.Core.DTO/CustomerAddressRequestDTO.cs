/*
 * Query request that flattens a customer address into scalar fields: identification data, contact
 * means, coordinates and a location given both as Guids and as strings.
 */
using System;
using Evmeria.Core.Api;
using TalvoDex.Core.DTO.Entity;
using Newtonsoft.Json;

namespace TalvoDex.Core.DTO
{
    public class CustomerAddressRequestDTO : QueryRequest<CustomerAddressDTO>
    {
	    public Guid Id { get; set; }
	    public Guid CustomerId { get; set; }
	    public string IdentificationType { get; set; }
        public string ReferenceCode { get; set; }
        public string IdentificationNumber { get; set; }
        public string CustomerAccount { get; set; }
        public string Address { get; set; }
        public string MobileNumber { get; set; }
        public string PhoneNumber { get; set; }
        public string Email { get; set; }
        public string BranchOfficeReferenceCode { get; set; }
        public decimal Latitude { get; set; }
        public decimal Longitude { get; set; }
        public string PostalCode { get; set; }
        /// <summary>
        /// State, City and Neighborhood each come as a Guid id and a string. The Guids are
        /// non-nullable and read as Guid.Empty when unset.
        /// </summary>
        public Guid StateId { get; set; }
        public string State { get; set; }
        public Guid CityId { get; set; }
        public string City { get; set; }
        public Guid NeighborhoodId { get; set; }
        public string Neighborhood { get; set; }
        public string NeighborhoodName { get; set; }
        public decimal PositiveBalance { get; set; }
        /// <summary>
        /// IsMain is a plain bool here, unlike the nullable IsMain of CustomerAddressDTO, so an
        /// unset value reads as false.
        /// </summary>
        public bool IsMain { get; set; }
        public bool IsDeleted { get; set; }
        public long? LocationIdentifier { get; set; }
        public string AddressName { get; set; }
        public string PaymTerm { get; set; }
    }
}
