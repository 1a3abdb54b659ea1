/*
 * Extends a QueryResponse that carries a CustomerBusinessCertificateDTO with file metadata, a URL,
 * an email address, a BusinessCertificateInfo string and audit fields.
 */
using Evmeria.Core.Api;
using System;

namespace TalvoDex.Core.DTO
{
    public class CustomerBusinessCertificateResponseDTO : QueryResponse<CustomerBusinessCertificateDTO>
    {
        /// <summary>
        /// The DateTime fields are non-nullable, so an unset value reads as DateTime.MinValue and
        /// never as null.
        /// </summary>
        public DateTime CreatedAt { get; set; }
        public string CreatedBy { get; set; }
        public DateTime DateLastEmailSend { get; set; }
        public string FileName { get; set; }
        public string FileType { get; set; }
        public DateTime ModifiedAt { get; set; }
        public string ModifiedBy { get; set; }
        public string Url { get; set; }
        public string BusinessCertificateInfo { get; set; }
        public string Email { get; set; }
    }
}
