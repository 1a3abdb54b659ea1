namespace TalvoDex.Mobile.Controls;

[Microsoft.Maui.Controls.Xaml.XamlCompilation(Microsoft.Maui.Controls.Xaml.XamlCompilationOptions.Compile)]
[Microsoft.Maui.Controls.Xaml.XamlFilePath("SignUpCompleteBillingInfoControl.xaml")]
public partial class SignUpCompleteBillingInfoControl : Microsoft.Maui.Controls.ContentView
{
}
