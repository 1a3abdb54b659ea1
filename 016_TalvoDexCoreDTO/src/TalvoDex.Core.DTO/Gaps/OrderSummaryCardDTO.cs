namespace TalvoDex.Core.DTO
{
    public class OrderSummaryCardDTO
    {
    }
}
