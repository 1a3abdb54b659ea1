namespace TalvoDex.Core.DTO
{
    public class OrderItemCollectionDTO : List<OrderItemDTO>
    {
    }
}
