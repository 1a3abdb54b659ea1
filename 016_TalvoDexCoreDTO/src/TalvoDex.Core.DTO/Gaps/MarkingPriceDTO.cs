namespace TalvoDex.Core.DTO
{
    public class MarkingPriceDTO
    {
    }
}
