using System.ComponentModel;

namespace TalvoDex.Core.Shared.Attributes
{
    public class OrderStatusInfoAttribute : DescriptionAttribute
    {
        public OrderStatusInfoAttribute() : this(string.Empty, string.Empty, string.Empty, false) { }
        public OrderStatusInfoAttribute(string statusCode, string descritionES, string descriptionEN, bool isClosedOrder = false) : base(descriptionEN)
        {
            StatusCode = statusCode;
            DescritionES = descritionES;
            IsClosedOrder = isClosedOrder;
        }
        public string StatusCode { get; private set; }
        public string DescritionES { get; private set; }
        public bool IsClosedOrder { get; private set; }
    }
}
