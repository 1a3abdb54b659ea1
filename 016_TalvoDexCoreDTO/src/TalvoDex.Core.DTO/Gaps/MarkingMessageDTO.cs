namespace TalvoDex.Core.DTO
{
    public class MarkingMessageDTO
    {
    }
}
