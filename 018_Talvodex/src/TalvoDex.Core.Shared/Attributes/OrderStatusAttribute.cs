/*
 * Describes an order status with a status code, Spanish text and English text as Description, plus
 * flags for a closed order and visibility in order history.
 */
using System.ComponentModel;

namespace TalvoDex.Core.Shared.Attributes
{
    public class OrderStatusInfoAttribute : DescriptionAttribute
    {
        public OrderStatusInfoAttribute() : this(string.Empty, string.Empty, string.Empty, false) { }
        /// <summary>
        /// By default a status is open and is shown in order history; the parameterless constructor
        /// also leaves it open.
        /// </summary>
        public OrderStatusInfoAttribute(string statusCode, string descritionES, string descriptionEN, bool isClosedOrder = false, bool isAvailableInOrderHistory = true) : base(descriptionEN)
        {
            StatusCode = statusCode;
            DescritionES = descritionES;
            IsClosedOrder = isClosedOrder;
            IsAvailableInOrderHistory = isAvailableInOrderHistory;
        }
        public string StatusCode { get; private set; }
        public string DescritionES { get; private set; }
        public bool IsClosedOrder { get; private set; }
        public bool IsAvailableInOrderHistory { get; private set; }
    }
}
