/*
 * Identifies an order by Guid and numeric code, with its OrderStatus and a payment transaction
 * message.
 */
using TalvoDex.Core.Shared.Enums;
using System;

namespace TalvoDex.Core.DTO
{
    public class StoreCartOrderInfoDTO
    {
        public Guid Id { get; set; }
        public long Code { get; set; }
        public OrderStatus OrderStatus { get; set; }
        public string PaymentTransactionMessage { get; set; }
    }
}
