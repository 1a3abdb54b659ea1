/*
 * An Entry subclass that adds no behavior; its constructor is empty.
 */
using Microsoft.Maui.Controls;

namespace TalvoDex.Mobile.Controls
{
    public class CustomEntryClipboardControl : Entry
    {
        public CustomEntryClipboardControl()
        {

        }
    }
}
