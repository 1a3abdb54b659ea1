/*
 * Memberless class; it carries no fields.
 */
namespace TalvoDex.Core.DTO
{
    public class SellerDTO
    {
    }
}
