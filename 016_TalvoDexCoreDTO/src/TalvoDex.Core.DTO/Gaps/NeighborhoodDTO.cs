namespace TalvoDex.Core.DTO
{
    public class NeighborhoodDTO
    {
    }
}
