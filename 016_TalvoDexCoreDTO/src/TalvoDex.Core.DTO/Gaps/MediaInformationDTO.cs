namespace TalvoDex.Core.DTO
{
    public class MediaInformationDTO
    {
    }
}
