/*
 * Per-product deletion result: the product id and whether that product is in a favorite list.
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class DeleteProductFavoriteListResponseDTO : ResponseBaseDTO
    {
        public Guid ProductId { get; set; }

        public bool InFavoriteList { get; set; }
    }
}
