/*
 * Named List of per-product deletion results, built either empty or by copying a sequence.
 */
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class DeleteProductFavoriteListResponseCollectionDTO : List<DeleteProductFavoriteListResponseDTO>
    {
		public DeleteProductFavoriteListResponseCollectionDTO()
		{

		}

		/// <summary>
		/// List's copying constructor throws ArgumentNullException when collection is null.
		/// </summary>
		public DeleteProductFavoriteListResponseCollectionDTO(IEnumerable<DeleteProductFavoriteListResponseDTO> collection) : base(collection)
		{

		}
		}


	}
