/*
 * Holds a Url string and an IsImage flag, both plain settable properties with no checks.
 */
namespace TalvoDex.Core.DTO
{
    public class MediaInformationDTO
    {
        public string Url { get; set; }
        public bool IsImage { get; set; }
    }
}
