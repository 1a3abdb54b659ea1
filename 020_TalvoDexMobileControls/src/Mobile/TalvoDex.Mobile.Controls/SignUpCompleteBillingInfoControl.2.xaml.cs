/*
 * A MAUI content view whose code-behind only builds its compiled XAML layout when constructed.
 */
namespace TalvoDex.Mobile.Controls;

using Microsoft.Maui.Controls;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Entity;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SignUpCompleteBillingInfoControl : ContentView
{
    public SignUpCompleteBillingInfoControl()
    {
        // Loads the compiled XAML markup; without this call the view shows nothing.
        this.InitializeComponent();
    }
}
