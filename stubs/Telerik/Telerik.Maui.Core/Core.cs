// Stand-in for Telerik UI for .NET MAUI (assembly Telerik.Maui.Core), written for TalvoDex.Mobile:
// only the members the project uses, no drawing or layout. Not Telerik's code.
namespace Telerik.Maui
{
    /// <summary>The Telerik icon font: its family name and the glyphs the project shows (x:Static in XAML).</summary>
    public static class TelerikFont
    {
        public const string Name = "TelerikFontExamples";
        public const string IconCopy = "\ue8c9";
        public const string IconSendMessage = "\ue866";
    }

    public enum Orientation { Horizontal, Vertical }
}

namespace Telerik.Core
{
    /// <summary>Arguments of an auto-complete's DisplayOptionRequested event (the project only names the type).</summary>
    public class DisplayOptionRequestEventArgs : EventArgs { }
}
