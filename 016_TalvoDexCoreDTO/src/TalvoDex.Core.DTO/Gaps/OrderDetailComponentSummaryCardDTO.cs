namespace TalvoDex.Core.DTO
{
    public class OrderDetailComponentSummaryCardDTO
    {
    }
}
