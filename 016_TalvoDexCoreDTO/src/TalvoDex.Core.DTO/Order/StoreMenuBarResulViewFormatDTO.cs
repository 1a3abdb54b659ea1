/*
 * Holds color settings for a menu bar result view as plain strings. No color format is checked
 * here.
 */
using TalvoDex.Core.Shared.Enums;

namespace TalvoDex.Core.DTO
{
    public class StoreMenuBarResulViewFormatDTO
    {
        public string BackgroundColor { get; set; }

        public string DistributorTextColor { get; set; }

        public string PrimaryButtonColor { get; set; }

        public string PrimaryButtonTextColor { get; set; }
    }
}
