/*
 * One store setting, stored as a string key paired with a string value.
 */
namespace TalvoDex.Core.DTO
{
    public class UIStoreSettingDTO
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
