/*
 * Summarizes a placed order and defines the request for it. StoreOrderSummaryRequestDTO names the
 * order by OrderId. StoreOrderSummaryDTO returns its code, status, a success flag, product lines
 * with price and image, and ordered subtotal rows.
 */
using Evmeria.Core.Api;
using TalvoDex.Core.Shared.Enums;
using System;
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class StoreOrderDetailSummaryDTO
    {
        public string ProductName { get; set; }
        public int Quantity { get; set; }
        public decimal Price { get; set; }
        public string PriceFormatted { get; set; }
        public string ImageFullPath { get; set; }
    }

    public class StoreOrderSummaryDTO
    {
        public long Code { get; set; }
        public OrderStatus OrderStatus { get; set; }
        /// <summary>
        /// OrderStatusSuccess is a separate flag from OrderStatus; this type does not derive it
        /// from the enum.
        /// </summary>
        public bool OrderStatusSuccess { get; set; }
        /// <summary>
        /// No initializer, unlike SubTotals, so Details is null until assigned.
        /// </summary>
        public List<StoreOrderDetailSummaryDTO> Details { get; set; }
        public System.Guid CustomerAddressId { get; set; }
        public List<SubtotalDataDTO> SubTotals { get; set; } = new List<SubtotalDataDTO>();
    }

    /// <summary>
    /// Sends the OrderId of the order to summarize; its response payload type is
    /// StoreOrderSummaryDTO.
    /// </summary>
    public class StoreOrderSummaryRequestDTO : QueryRequest<StoreOrderSummaryDTO>
    {
        public Guid OrderId { get; set; }
    }
}
