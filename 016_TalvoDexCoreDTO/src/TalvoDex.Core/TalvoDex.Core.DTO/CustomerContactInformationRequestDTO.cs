/*
 * Query request for contact information keyed by a non-nullable customer Guid.
 */
using Evmeria.Core.Api;
using System;

namespace TalvoDex.Core.DTO
{
    public class CustomerContactInformationRequestDTO : QueryRequest<CustomerContactInformationDTO>
    {
        public Guid CustomerId { get; set; }
    }
}
