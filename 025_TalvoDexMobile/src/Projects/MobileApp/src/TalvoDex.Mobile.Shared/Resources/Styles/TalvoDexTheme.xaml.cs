using TalvoDex.Mobile.Shared.ExtendedControls;

namespace TalvoDex.Mobile.Shared.Resources.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TalvoDexTheme : ResourceDictionary
    {
    }

}
