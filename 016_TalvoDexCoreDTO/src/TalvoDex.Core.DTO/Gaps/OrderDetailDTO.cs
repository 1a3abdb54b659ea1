/*
 * Memberless class; it defines no data of its own.
 */
namespace TalvoDex.Core.DTO
{
    public class OrderDetailDTO
    {
    }
}
