/*
 * Describes a menu bar header: image path, title and a header style enum.
 */
using TalvoDex.Core.Shared.Enums;

namespace TalvoDex.Core.DTO
{
    public class StoreMenuBarHeaderFormatDTO
    {
        public string ImageFullPath { get; set; }

        public string Title { get; set; }

        public SettingFormatHeaderStyle HeaderType { get; set; }
    }
}
