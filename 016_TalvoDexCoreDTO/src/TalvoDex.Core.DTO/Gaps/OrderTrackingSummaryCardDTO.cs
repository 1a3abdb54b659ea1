/*
 * Tracking step card holding a title, a description, a DateTime and separately supplied formatted
 * date text.
 */
namespace TalvoDex.Core.DTO
{
    public class OrderTrackingSummaryCardDTO
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public DateTime Date { get; set; }
        public string DateFormatted { get; set; }
    }
}
