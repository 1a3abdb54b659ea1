/*
 * Query request for the payment history of one identification between StartDate and FinalDate;
 * nothing here checks that StartDate comes first.
 */
using Evmeria.Core.Api;
using System;

namespace TalvoDex.Core.DTO
{
    public class CustomerPaymentHistoryRequestDTO : QueryRequest<CustomerPaymentHistoryDTO>
    {
        public string Identification { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime FinalDate { get; set; }
    }
}
