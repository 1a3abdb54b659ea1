namespace TalvoDex.Core.DTO
{
    public class OrderItemCollectionDTO : List<OrderItemDTO>
    {
        public OrderItemCollectionDTO()
        {
        }

        /// <summary>A collection of the given items (a favorite list's items added to the cart).</summary>
        public OrderItemCollectionDTO(IEnumerable<OrderItemDTO> items) : base(items)
        {
        }

        /// <summary>The item of a product (by its product branch office id, the Product.Id of the cart's items); null when the cart does not hold it.</summary>
        public OrderItemDTO this[Guid productBranchOfficeId] => this.FirstOrDefault(item => item.Product != null && item.Product.Id == productBranchOfficeId);
    }
}
