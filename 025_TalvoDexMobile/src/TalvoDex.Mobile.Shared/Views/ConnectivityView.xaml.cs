/*
 * Supplies the code-behind for a XAML-defined page built on Evmeria.Mobile.Core.ContentPage.
 */
using Microsoft.Maui.Controls;
using Evmeria.Mobile.Core;

namespace TalvoDex.Mobile.Shared.Views
{
    public partial class ConnectivityView : Evmeria.Mobile.Core.ContentPage
    {
        public ConnectivityView()
        {
            // Builds the controls declared in the XAML markup.
            InitializeComponent();
        }
    }
}
