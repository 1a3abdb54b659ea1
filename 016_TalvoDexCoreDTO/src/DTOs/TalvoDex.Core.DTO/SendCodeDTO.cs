using TalvoDex.Core.DTO.Enums;
using TalvoDex.Core.Shared.Enums;

namespace TalvoDex.Core.DTO
{
    public class SendCodeDTO
    {
        /// <summary>
        /// Foreign id of external service registration
        /// </summary>
        public Guid RegId { get; set; }

        /// <summary>
        /// Foreign id of platform customer 
        /// </summary>
        public Guid UserId { get; set; }

        /// <summary>
        /// Validation code to verify customer identity 
        /// </summary>
        public string CodeValid { get; set; }

        /// <summary>
        /// Email address where the validation code is send
        /// </summary>
        public string? Email { get; set; }

        /// <summary>
        /// Phone to where the validation code is send
        /// </summary>
        public string? Phone { get; set; }

        /// <summary>
        /// Status of the validation code 
        /// </summary>
        public VerificationStatus Status { get; set; }

        /// <summary>
        /// Means of communication trough the validation code is send
        /// </summary>
        public SendMethod Method { get; set; }

        /// <summary>
        /// Additional Data for generate URL validation Email
        /// </summary>
        public Guid? AgreementCodeId { get; set; }

        /// <summary>
        /// token device
        /// </summary>
        public string? TokenDevice { get; set; }

        /// <summary>
        /// server identifier
        /// </summary>
        public Guid SystemDefId { get; set; }
    }
}
