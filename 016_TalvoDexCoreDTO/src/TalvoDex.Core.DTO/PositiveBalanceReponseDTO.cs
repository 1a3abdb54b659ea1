/*
 * Response with a customer's balance amount, as a decimal and as preformatted text.
 */
using Evmeria.Core.Api;
using OnlinePayments.Core.DTO;

namespace TalvoDex.Core.DTO
{
    public class PositiveBalanceReponseDTO : ResponseBase
    {
        public string CustomerId { get; set; }
        public decimal Amount { get; set; }
        public string AmountFormatted { get; set; }
    }
}
