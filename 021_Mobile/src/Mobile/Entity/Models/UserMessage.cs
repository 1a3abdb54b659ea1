/*
 * A text message for the user, paired with an icon image source.
 */
using TalvoDex.Core.Shared.Enums;
using Microsoft.Maui.Controls;

namespace TalvoDex.Mobile.Entity
{
    public class UserMessage
    {
        public string Message { get; set; }
        public ImageSource IconMesssage { get; set; }
    }
}
