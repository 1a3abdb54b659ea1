/*
 * Query type for favorite lists that adds nothing to QueryBaseDTO.
 */
namespace TalvoDex.Core.DTO
{
    public class FavoriteListQueryDTO : QueryBaseDTO
    {
       
    }
}
