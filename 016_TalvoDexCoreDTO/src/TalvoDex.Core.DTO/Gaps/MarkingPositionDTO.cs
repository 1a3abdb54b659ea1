namespace TalvoDex.Core.DTO
{
    public class MarkingPositionDTO
    {
    }
}
