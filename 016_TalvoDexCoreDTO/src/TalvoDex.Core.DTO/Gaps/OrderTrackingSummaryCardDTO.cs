namespace TalvoDex.Core.DTO
{
    public class OrderTrackingSummaryCardDTO
    {
    }
}
