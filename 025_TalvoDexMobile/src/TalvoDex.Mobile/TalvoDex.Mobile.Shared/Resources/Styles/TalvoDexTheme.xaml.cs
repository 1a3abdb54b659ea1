using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace TalvoDex.Mobile.Shared.Resources.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TalvoDexTheme : ResourceDictionary
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TalvoDexTheme"/> class.
        /// </summary>
        public TalvoDexTheme()
        {
            InitializeComponent();
        }
    }
}
