/*
 * Empty type that serves as the generic argument of DeepLinkProcessUrlRequestDTO and carries no
 * data.
 */
namespace TalvoDex.Core.DTO
{
    public class DeepLinkProcessUrlDTO
    {

    }
}
