/*
 * Code-behind for a XAML-compiled page derived from the Evmeria core ContentPage; its constructor
 * just builds the markup-defined content.
 */
using Evmeria.Mobile.Core;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using TalvoDex.Mobile.Converters;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;
using Telerik.Maui.Controls;

namespace TalvoDex.Mobile.Shared.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyCreditCardsView : Evmeria.Mobile.Core.ContentPage
    {
        public MyCreditCardsView()
        {
            // Builds the controls declared in the page's XAML, so named elements stay unset until
            // this call returns.
            InitializeComponent();
        }
    }
}
