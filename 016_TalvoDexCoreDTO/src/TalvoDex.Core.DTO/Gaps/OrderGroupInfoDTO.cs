namespace TalvoDex.Core.DTO
{
    public class OrderGroupInfoDTO
    {
    }
}
