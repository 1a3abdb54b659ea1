namespace TalvoDex.Core.DTO
{
    public class MarkingTypeDTO
    {
    }
}
