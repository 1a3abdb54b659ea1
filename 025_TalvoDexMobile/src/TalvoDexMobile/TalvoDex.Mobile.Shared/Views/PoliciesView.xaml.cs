using Evmeria.Mobile.Core;

namespace TalvoDex.Mobile.Shared.Views;

public partial class PoliciesView : ContentPage
{
    public PoliciesView()
    {
        this.InitializeComponent();
    }
}
