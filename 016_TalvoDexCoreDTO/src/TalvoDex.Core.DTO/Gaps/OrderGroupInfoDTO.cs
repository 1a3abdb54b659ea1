/*
 * Groups several CreateOrderInfoDTO entries under one Orders list, created empty rather than null.
 */
namespace TalvoDex.Core.DTO
{
    public class OrderGroupInfoDTO
    {
        public List<CreateOrderInfoDTO> Orders { get; set; } = new();
    }
}
