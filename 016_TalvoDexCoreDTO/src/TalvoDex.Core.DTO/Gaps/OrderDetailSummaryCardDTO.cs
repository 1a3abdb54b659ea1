namespace TalvoDex.Core.DTO
{
    public class OrderDetailSummaryCardDTO
    {
    }
}
