/*
 * Declares a partial ContentView linked to its XAML file by attribute, nesting a private sealed
 * partial class whose constructor does nothing.
 */
using global::System;
using global::Microsoft.Maui.Controls;
using global::Microsoft.Maui.Controls.Xaml;
namespace TalvoDex.Mobile.Controls;

[global::Microsoft.Maui.Controls.Xaml.XamlFilePathAttribute("SignUpBasicInformationAndAddressControl.xaml")]
public partial class SignUpBasicInformationAndAddressControl : global::Microsoft.Maui.Controls.ContentView
{

	private sealed partial class eh
	{
		public eh() { }
	}
}
