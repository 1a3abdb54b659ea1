using Evmeria.Core.Api;
using TalvoDex.Core.Shared.Enums;

namespace TalvoDex.Core.DTO
{
    public class SignUpB2CRequestDTO
    {
        /// <summary>
        /// Type of identification
        /// </summary>
        public Guid IdentificationTypeId { get; set; }

        /// <summary>
        /// Name of Type of identification
        /// </summary>
        public string? IdentificationType { get; set; }

        /// <summary>
        /// Id of the customer
        /// </summary>
        public string Identification { get; set; }

        /// <summary>
        /// Reference Code of the customer in dynamics
        /// </summary>
        public string? CustomerReferenceCode { get; set; }

        /// <summary>
        /// First Name of the customer
        /// </summary>
        public string? FirstName { get; set; }

        /// <summary>
        /// Second Name of the customer
        /// </summary>
        public string? SecondName { get; set; }

        /// <summary>
        /// Surname of the customer
        /// </summary>
        public string? Surname { get; set; }

        /// <summary>
        /// Second Surname of the customer
        /// </summary>
        public string? SecondSurname { get; set; }

        /// <summary>
        /// Telephone number of the customer
        /// </summary>
        public string? MobileNumber { get; set; }

        /// <summary>
        /// Id of the Selected state for the address
        /// </summary>
        public Guid StateId { get; set; }

        /// <summary>
        /// State for createt the address 
        /// </summary>
        public string State { get; set; }

        /// <summary>
        /// Id of the city for the address
        /// </summary>
        public Guid CityId { get; set; }

        /// <summary>
        /// City for the created address
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// Id of the store to be created
        /// </summary>
        public Guid BranchOfficeId { get; set; }

        /// <summary>
        /// Reference code of the store to be created
        /// </summary>
        public string? BranchOfficeReferenceCode { get; set; }

        /// <summary>
        /// Id of the purchase Region
        /// </summary>
        public Guid BusinessUnitId { get; set; }

        /// <summary>
        /// Email of the customer
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Password to create the user account
        /// </summary>
        public string? Password { get; set; }

        /// <summary>
        /// Agreement code for validate the campaign in which the registration is made
        /// </summary>
        public string AgreementCode { get; set; }

        /// <summary>
        /// Agreement code id for validate the campaign in which the registration is made in DB
        /// </summary>
        public Guid? AgreementCodeId { get; set; }

        /// <summary>
        /// IP Address from which the user comes.
        /// </summary>
        public string? ClientIpaddress { get; set; }

        /// <summary>
        /// Equipment identification
        /// </summary>
        public string? ClientImei { get; set; }

        /// <summary>
        /// Send notification
        /// </summary>
        public bool ReceivePromotionalCommunications { get; set; }

        /// <summary>
        /// Accept terms and conditions
        /// </summary>
        public bool AcceptTerms { get; set; }

        /// <summary>
        /// server identifier
        /// </summary>
        public Guid SystemDefId { get; set; }
    }
}
