/*
 * Carries a single marking message text.
 */
namespace TalvoDex.Core.DTO
{
    public class MarkingMessageDTO
    {
        public string Message { get; set; }
    }
}
