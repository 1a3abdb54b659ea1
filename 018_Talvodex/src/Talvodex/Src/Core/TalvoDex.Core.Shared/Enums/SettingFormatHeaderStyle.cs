/*
 * Header format: Image is 0, Title is 1.
 */
namespace TalvoDex.Core.Shared.Enums
{
    public enum SettingFormatHeaderStyle
    {
        Image = 0,
        Title
    }
}
