/*
 * Query request for PositiveBalanceByCustomerDTO records, filtered by reference code,
 * identification and distributor reference code, with a flag for consolidated balances.
 */
using Evmeria.Core.Api;
using OnlinePayments.Core.DTO;

namespace TalvoDex.Core.DTO
{
    public class PositiveBalanceByCustomerRequestDTO : QueryRequest<PositiveBalanceByCustomerDTO>
    {
        public string ReferenceCode { get; set; }
        public string Identification { get; set; }
        public string DistributorReferenceCode { get; set; }
        public bool PositiveBalanceConsolidated { get; set; }
    }
}
