namespace TalvoDex.Core.DTO
{
    public class MarkingSpecsTypeDTO
    {
    }
}
