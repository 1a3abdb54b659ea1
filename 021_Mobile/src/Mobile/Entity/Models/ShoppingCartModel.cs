/*
 * One distributor's cart group; Items starts empty rather than null.
 */
namespace TalvoDex.Mobile.Entity
{
    public class ShoppingCartModel
    {
        public string DistributorName { get; set; }
        public OrderItemUICollection Items { get; set; } = new OrderItemUICollection();
    }
}
