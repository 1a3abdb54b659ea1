/*
 * Cart line that inherits every member from OrderItemDTO and adds none.
 */
namespace TalvoDex.Core.DTO
{
    public class ShoppingCartItem : OrderItemDTO
    {
    }
}
