
/*
 * Favorite-list deletion response; DeletedProducts holds the result for each product.
 */
namespace TalvoDex.Core.DTO
{
    public class DeleteFavoriteListResponseDTO : ResponseBaseDTO
    {
        public DeleteProductFavoriteListResponseCollectionDTO DeletedProducts { get; set; }
    }
}
