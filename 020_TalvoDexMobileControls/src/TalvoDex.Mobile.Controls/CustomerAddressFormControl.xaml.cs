/*
 * Declares a partial MAUI ContentView, tied to its XAML file, whose XAML is compiled at build
 * time.
 */
namespace TalvoDex.Mobile.Controls;

[Microsoft.Maui.Controls.Xaml.XamlCompilation(Microsoft.Maui.Controls.Xaml.XamlCompilationOptions.Compile)]
[global::Microsoft.Maui.Controls.Xaml.XamlFilePath("CustomerAddressFormControl.xaml")]
public partial class CustomerAddressFormControl : global::Microsoft.Maui.Controls.ContentView
{
sealed partial class bs
{
/// <summary>
/// Public and parameterless, with an empty body.
/// </summary>
public bs() { }
}
}
