/*
 * Query request for a statement by an identification string, with a SendMail flag and an Email
 * string that are independent of each other here.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class CustomerAccountStatementRequestDTO : QueryRequest<CustomerAccountStatementDTO>
    {
        public string Identification { get; set; }
        public bool SendMail { get; set; }
        public string Email { get; set; }
    }
}
