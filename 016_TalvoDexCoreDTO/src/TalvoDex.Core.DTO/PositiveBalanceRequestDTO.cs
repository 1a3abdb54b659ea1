/*
 * Asks for a positive balance by reference code and identifier.
 */
using Evmeria.Core.Api;
using OnlinePayments.Core.DTO;
using System;

namespace TalvoDex.Core.DTO
{
    public class PositiveBalanceRequestDTO
    {
        public string ReferenceCode { get; set; }
        public Guid Id { get; set; }

    }
}
