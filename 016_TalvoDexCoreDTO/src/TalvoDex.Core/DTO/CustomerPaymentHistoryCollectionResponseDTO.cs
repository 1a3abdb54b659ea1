/*
 * Payment-history collection response. It also returns a nullable date of the first record and an
 * informative message.
 */
using Evmeria.Core.Api;
using System;

namespace TalvoDex.Core.DTO
{
    public class CustomerPaymentHistoryCollectionResponseDTO : QueryCollectionResponse<CustomerPaymentHistoryDTO>
    {
        public DateTime? DateFirstRecord { get; set; }

        public string InformativeMessage { get; set; }
    }
}
