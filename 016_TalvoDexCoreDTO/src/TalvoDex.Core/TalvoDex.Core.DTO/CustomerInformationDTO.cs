/*
 * Customer profile with identity, contact, classification, consent and business-unit data, plus a
 * computed full name.
 */
using TalvoDex.Core.DTO.Entity;
using OnlinePayments.Core.DTO.CreditCard;
using System;

namespace TalvoDex.Core.DTO
{
    public class CustomerInformationDTO
    {
        public Guid Id { get; set; }
        public Guid UserId { get; set; }
        public Guid IdentificationTypeId { get; set; }
        public string Identification { get; set; }
        /// <summary>
        /// ExpeditionDate is non-nullable while BirthDate is nullable, so only the birth date can
        /// be recorded as absent.
        /// </summary>
        public DateTime ExpeditionDate { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string CompoundName { get; set; }
        public DateTime? BirthDate { get; set; }
        public decimal? Latitude { get; set; }
        public decimal? Longitude { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public Guid CustomerClassificationId { get; set; }
        public bool IsDeleted { get; set; }
        /// <summary>
        /// TermsAndConditions is a nullable DateTime rather than a flag, so null is distinct from
        /// any recorded moment.
        /// </summary>
        public DateTime? TermsAndConditions { get; set; }
        public string ClientIpaddress { get; set; }
        public string ClientImei { get; set; }
        public bool ReceivePromotionalCommunications { get; set; }
        public Guid SystemDefId { get; set; }
        public CustomerClassificationDTO CustomerClassification { get; set; }
        public IdentificationTypeDTO IdentificationType { get; set; }
        public DateTime? CreatedAt { get; set; }
        public Guid BusinessUnitId { get; set; }
        public string BusinessUnitName { get; set; }
        /// <summary>
        /// Computed on each read as FirstName, a space and LastName. C# concatenation treats null
        /// as empty, so FirstName "X" with a null LastName yields "X " with a trailing space, and
        /// two nulls yield a single space.
        /// </summary>
        public string Name { get { return FirstName + " " + LastName; } }
        public string ImageBaseUrl { get; set; }
        public bool IsLocked { get; set; }
        public bool HasQuota { get; set; }
    }
}
