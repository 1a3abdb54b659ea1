namespace TalvoDex.Core.DTO
{
    public class PlatformOptionCardDTO
    {
    }
}
