namespace TalvoDex.Core.DTO
{
    public class MarkingSpecsDTO
    {
    }
}
