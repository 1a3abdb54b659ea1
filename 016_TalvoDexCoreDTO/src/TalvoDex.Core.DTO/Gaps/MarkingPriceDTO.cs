/*
 * A marking price as a decimal amount.
 */
namespace TalvoDex.Core.DTO
{
    public class MarkingPriceDTO
    {
        public decimal Price { get; set; }
    }
}
