/*
 * Pair of list id and product id that identifies one favorite-list entry.
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class DeleteProductFavoriteListDTO
    {
       public Guid ListId { get; set; }

       public Guid ProductId { get; set; }
    }
}
