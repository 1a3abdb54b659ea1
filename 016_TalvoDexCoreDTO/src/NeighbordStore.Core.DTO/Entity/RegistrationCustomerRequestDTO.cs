/*
 * Customer registration request. It holds identity and birth and expedition dates, business and
 * establishment names, address and neighbourhood, contact numbers, tax codes, status and audit
 * fields. It also links to the identification type, neighbourhood, business unit and business type
 * registration, and request status, and it holds collections of images and rejection reasons.
 */
using System;
using System.Collections.Generic;

namespace TalvoDex.Core.DTO.Entity
{
    /// <summary>
    /// Datos de registro de clientes solicitud
    /// </summary>
    public class RegistrationCustomerRequestDTO
    {
        /// <summary>
        /// Both collections start as empty lists so images and rejection reasons can be added right
        /// away. Their public setters can still replace them.
        /// </summary>
        public RegistrationCustomerRequestDTO()
        {
            RegistrationImagesByRequest =  new List<RegistrationImagesByRequestDTO>();
            RegistrationReasonRejectionByCustomerRequest =  new List<RegistrationReasonRejectionByCustomerRequestDTO>();
        }

        public Guid Id { get; set; }
        public Guid IdentificationTypeId { get; set; }
        public string Identification { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public DateTime? BirthDate { get; set; }
        public string BusinessName { get; set; }
        /// <summary>
        /// NeighborhoodId is nullable while NeighborhoodName is a plain string, so a neighbourhood
        /// can be given by name alone.
        /// </summary>
        public Guid? NeighborhoodId { get; set; }
        public string Address { get; set; }
        /// <summary>
        /// This id is the foreign key for the RegistrationBusinessUnitByBusinessType navigation
        /// property below.
        /// </summary>
        public Guid RegistrationBusinessUnitByBusinessTypeId { get; set; }
        public string PhoneNumber { get; set; }
        public string MobileNumber { get; set; }
        public Guid RegistrationRequestStatusId { get; set; }
        public string Email { get; set; }
        public DateTime Date { get; set; }
        public string NeighborhoodName { get; set; }
        public string StateCode { get; set; }
        public string CityCode { get; set; }
        public string Ciiucode { get; set; }
        public string Password { get; set; }
        public DateTime? ExpeditionDate { get; set; }
        public string TributeCode { get; set; }
        public string FiscalResponsabilityCode { get; set; }
        public string EstablishmentName { get; set; }
        public bool ReceivePromotionalCommunications { get; set; }
        public string ClientIpaddress { get; set; }
        public bool IsDeleted { get; set; }
        public string ModifiedBy { get; set; }
        /// <summary>
        /// ModifiedAt is nullable, so a request can carry no modification time.
        /// </summary>
        public DateTime? ModifiedAt { get; set; }

        /// <summary>
        /// AssociationId is nullable and has no matching navigation object in this class.
        /// </summary>
        public Guid? AssociationId { get; set; }

        public IdentificationTypeDTO IdentificationType { get; set; }
        public NeighborhoodDTO Neighborhood { get; set; }
        public RegistrationBusinessUnitByBusinessTypeDTO RegistrationBusinessUnitByBusinessType { get; set; }
        public RegistrationRequestStatusDTO RegistrationRequestStatus { get; set; }
        public ICollection<RegistrationImagesByRequestDTO> RegistrationImagesByRequest { get; set; }
        public ICollection<RegistrationReasonRejectionByCustomerRequestDTO> RegistrationReasonRejectionByCustomerRequest { get; set; }
    }
}
