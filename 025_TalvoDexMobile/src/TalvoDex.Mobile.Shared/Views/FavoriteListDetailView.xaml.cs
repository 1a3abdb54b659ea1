/*
 * Code-behind for a page whose XAML layout is compiled at build time and loaded on construction.
 */
using Evmeria.Mobile.Core;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Shared.ViewModels;

namespace TalvoDex.Mobile.Shared.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FavoriteListDetailView : Evmeria.Mobile.Core.ContentPage
    {
        public FavoriteListDetailView()
        {
            // Fields for named elements in the markup stay null until this call runs.
            InitializeComponent();
        }
    }
}
