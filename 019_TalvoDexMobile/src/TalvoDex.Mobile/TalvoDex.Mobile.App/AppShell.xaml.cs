/*
 * Builds the app's Shell from its XAML markup through InitializeComponent.
 */
namespace TalvoDex.Mobile.App;

public partial class AppShell : Shell
{
    public AppShell()
    {
        InitializeComponent();
    }
}
