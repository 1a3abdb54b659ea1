/*
 * Page code-behind whose constructor only loads its XAML, which is compiled at build time.
 */
using Evmeria.Mobile.Core;
using Microsoft.Maui.Controls.Xaml;

namespace TalvoDex.Mobile.Shared.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ActivateAccountNewJourneyView : Evmeria.Mobile.Core.ContentPage
{
    public ActivateAccountNewJourneyView()
    {
        // Builds the controls declared in the XAML; the page has no content until this runs.
        InitializeComponent();
    }
}
