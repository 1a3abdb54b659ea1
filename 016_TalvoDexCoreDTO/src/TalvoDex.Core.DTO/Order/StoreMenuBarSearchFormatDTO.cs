/*
 * Holds the search box background color and placeholder text.
 */
using TalvoDex.Core.Shared.Enums;

namespace TalvoDex.Core.DTO
{
    public class StoreMenuBarSearchFormatDTO
    {
        public string BackgroundColor { get; set; }

        public string PlaceHolderText { get; set; }
    }
}
