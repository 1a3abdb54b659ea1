/*
 * Adds nothing to ProductDTO; it gives product card information its own type.
 */
namespace TalvoDex.Core.DTO
{
    public class ProductInformationDTO : ProductDTO
    {
    }
}
