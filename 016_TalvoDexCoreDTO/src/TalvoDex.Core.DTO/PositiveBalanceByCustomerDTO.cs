/*
 * Holds a customer's positive balance amount, keyed by id, with customer address, identification
 * and distributor reference codes and an IsDeleted flag.
 */
using Evmeria.Core.Api;
using OnlinePayments.Core.DTO;
using System;

namespace TalvoDex.Core.DTO
{
    public class PositiveBalanceByCustomerDTO
    {
        public Guid Id { get; set; }
        public string CustomerAddressReferenceCode { get; set; }
        public decimal PositiveBalance { get; set; }
        public bool IsDeleted { get; set; }
        public string CustomerIdentification { get; set; }
        public string DistributorReferenceCode { get; set; }
    }
}
