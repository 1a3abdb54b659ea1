/*
 * Response type that adds nothing to ResponseBaseDTO, so all its data comes from the base.
 */
namespace TalvoDex.Core.DTO
{
    public class AddProductFavoriteListResponseDTO : ResponseBaseDTO
    {


    }

}
