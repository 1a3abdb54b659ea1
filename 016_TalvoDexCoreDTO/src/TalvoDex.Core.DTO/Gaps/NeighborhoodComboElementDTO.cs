namespace TalvoDex.Core.DTO
{
    public class NeighborhoodComboElementDTO
    {
    }
}
