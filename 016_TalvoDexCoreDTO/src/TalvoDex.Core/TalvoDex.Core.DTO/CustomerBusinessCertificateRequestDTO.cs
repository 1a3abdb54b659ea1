/*
 * Query request with the same Identification, SendMail and Email fields as the account statement
 * request.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class CustomerBusinessCertificateRequestDTO : QueryRequest<CustomerBusinessCertificateDTO>
    {
        public string Identification { get; set; }
        public bool SendMail { get; set; }
        public string Email { get; set; }
    }
}
