using global::System;
using global::Microsoft.Maui.Controls;
using global::Microsoft.Maui.Controls.Xaml;
namespace TalvoDex.Mobile.Controls;

[global::Microsoft.Maui.Controls.Xaml.XamlFilePathAttribute("SignUpBasicInformationAndAddressControl.xaml")]
[global::Microsoft.Maui.Controls.Xaml.XamlCompilationAttribute(global::Microsoft.Maui.Controls.Xaml.XamlCompilationOptions.Compile)]
public partial class SignUpBasicInformationAndAddressControl : global::Microsoft.Maui.Controls.ContentView
{

	private sealed partial class eh
	{
		public eh() { }
	}
}
