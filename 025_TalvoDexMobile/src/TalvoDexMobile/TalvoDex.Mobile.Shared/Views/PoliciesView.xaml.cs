/*
 * Code-behind for a content page that only builds its XAML-defined layout.
 */
using Evmeria.Mobile.Core;
using ContentPage = Evmeria.Mobile.Core.ContentPage;

namespace TalvoDex.Mobile.Shared.Views;

public partial class PoliciesView : ContentPage
{
    public PoliciesView()
    {
        this.InitializeComponent();
    }
}
