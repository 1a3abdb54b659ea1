/*
 * Carries a single setting value as a string.
 */
namespace TalvoDex.Core.DTO
{

    public class SettingValueResponseDTO
    {
        public string Value { get; set; }
    }
}
