/*
 * Content view that only loads its XAML-defined layout on construction.
 */
namespace TalvoDex.Mobile.Controls;

public partial class CountryControl : ContentView
{
    public CountryControl()
    {
        InitializeComponent();
    }
}
