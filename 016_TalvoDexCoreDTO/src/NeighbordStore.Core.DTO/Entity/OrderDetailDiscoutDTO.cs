using System;

namespace TalvoDex.Core.DTO.Entity
{
    /// <summary>
    /// Descuento por el detalle del pedido
    /// </summary>
    public class OrderDetailDiscountDTO
    {
        public Guid Id { get; set; }
        public Guid OrderId { get; set; }
        public Guid OrderDetailId { get; set; }
        public string Code { get; set; }
        public int Quantity { get; set; }
        public decimal Value { get; set; }
        public decimal Percentage { get; set; }
        public decimal OriginalPercentage { get; set; }
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Detalle del pedido
        /// </summary>
        public OrderDetailDTO OrderDetail { get; set; }
    }
}
