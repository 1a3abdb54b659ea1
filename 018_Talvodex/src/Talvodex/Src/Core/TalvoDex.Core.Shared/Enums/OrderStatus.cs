/*
 * Defines the order lifecycle states. Each has an OrderStatusInfo attribute holding a three-letter
 * code, Spanish and English labels and, for some, an order-history flag. Members take implicit
 * values from Created 0 to SaveMarkingFail 27, and all 28 codes differ, so a code identifies one
 * state. Unpaid at the end is an alias of OrderWithoutPayment and has no attribute.
 */
using TalvoDex.Core.Shared.Attributes;

namespace TalvoDex.Core.Shared.Enums
{
    public enum OrderStatus
    {
        /// <summary>
        /// Six states set isAvailableInOrderHistory to false: Created, Error, PaymentError,
        /// QuotaError, BackedOrder and CleanBackedOrder. The rest leave it at the attribute's
        /// default. Inserting a member shifts the value of every later state.
        /// </summary>
        [OrderStatusInfo("ORD", "Pedido Creado", "Order Created", isAvailableInOrderHistory: false)]
        Created = 0,
        [OrderStatusInfo("OWP", "Pedido sin Pago Electronico", "Order Without Electronic Payment")]
        OrderWithoutPayment,
        [OrderStatusInfo("ORC", "Pedido Cerrado", "Order Completed")]
        Completed,
        [OrderStatusInfo("ORE", "Pedido con Error", "Order Error", isAvailableInOrderHistory: false)]
        Error,
        [OrderStatusInfo("PTP", "Pago en Proceso", "Payment In Progress")]
        PaymentInProgress,
        [OrderStatusInfo("PTC", "Pago Exitoso", "Payment Completed")]
        PaymentCompleted,
        [OrderStatusInfo("PTE", "Pago no exitoso", "Payment Error", isAvailableInOrderHistory: false)]
        PaymentError,
        [OrderStatusInfo("ORP", "Pedido en Proceso", "Order Processed")]
        Processed,
        [OrderStatusInfo("ORS", "Pedido Enviado a Proceso", "Order Sent To Process")]
        Sent,
        [OrderStatusInfo("OQE", "Pedido con Error por Cupo", "Order Quota Error", isAvailableInOrderHistory: false)]
        QuotaError,
        [OrderStatusInfo("OPP", "Pedido Procesado Parcialmente", "Order Partially Processed")]
        ProcessedPartially,
        /// <summary>
        /// Shares the English label Order Processed with Processed, 7, so a lookup by English label
        /// finds two states. The code DRS and the value 11 differ.
        /// </summary>
        [OrderStatusInfo("DRS", "Pedido Procesado", "Order Processed")]
        DistributorResponseSuccessful,
        [OrderStatusInfo("DRE", "Pedido No Procesado", "Not Order Processed")]
        DistributorResponseError,
        [OrderStatusInfo("MDE", "Error en el Middleware", "Middleware Error")]
        MiddlewareError,
        [OrderStatusInfo("BOR", "Carrito abandonado", "Backed Order", isAvailableInOrderHistory: false)]
        BackedOrder,
        [OrderStatusInfo("CBO", "Carrito eliminado", "Clean Backed Order", isAvailableInOrderHistory: false)]
        CleanBackedOrder,
        [OrderStatusInfo("PEP", "Pago Error Pendiente", "Payment Error Pending")]
        PaymentErrorPending,
        [OrderStatusInfo("ORR", "Recibido en Plataforma", "Order Receive")]
        OrderReceive,
        [OrderStatusInfo("OPR", "En Preparación", "Order Preparement")]
        OrderPreparement,
        [OrderStatusInfo("ORI", "Facturado", "Invoiced")]
        InvoicedOrder,
        [OrderStatusInfo("ORW", "En Reparto", "On the Way")]
        OrderOnWay,
        [OrderStatusInfo("ODL", "Entregado", "Delivered")]
        OrderDelivered,
        [OrderStatusInfo("OCL", "Cancelado", "Cancelled")]
        OrderCanceled,
        [OrderStatusInfo("OSA", "Próximo a llegar", "Soon To Arrive")]
        OrderSoonToArrived,
        [OrderStatusInfo("OPD", "Entregado parcial", "Partially Delivered")]
        OrderPartiallyDelivered,
        [OrderStatusInfo("ORT", "Devuelto", "Returned")]
        OrderReturned,
        [OrderStatusInfo("ORX", "Pedido pendiente para descontar Inventario", "Order Pending for Inventory discount")]
        OrderPendingForInventoryDiscount,
        [OrderStatusInfo("SMF", "Falla al guardar la marcación", "Save Marking Fail")]
        SaveMarkingFail,
        /// <summary>
        /// Equals 1, so Unpaid and OrderWithoutPayment compare equal.
        /// </summary>
        Unpaid = OrderWithoutPayment
    }
}
