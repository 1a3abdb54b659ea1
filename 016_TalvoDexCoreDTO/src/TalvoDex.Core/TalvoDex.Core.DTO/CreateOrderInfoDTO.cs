/*
 * Order summary holding the order's Guid and numeric Code, its OrderStatus, a distributor
 * reference string and a payment transaction message.
 */
using System;
using System.ComponentModel.DataAnnotations;
using TalvoDex.Core.Shared.Enums;

namespace TalvoDex.Core.DTO
{
    public class CreateOrderInfoDTO
    {
        #region ** Properties **

        public string DistributorReferenceCode { get; set; }
        public Guid Id { get; set; }
        public long Code { get; set; }
        public OrderStatus OrderStatus { get; set; }
        public string PaymentTransactionMessage { get; set; }

        #endregion
    }
}
