using System.Diagnostics.CodeAnalysis;

namespace TalvoDex.Mobile.Shared.Resources.Styles;

[SuppressMessage("?", "RCS1102", Justification = "Needed by Xamarin")]
[Microsoft.Maui.Controls.Xaml.XamlCompilation(Microsoft.Maui.Controls.Xaml.XamlCompilationOptions.Compile)]
public partial class TalvoDexTheme : ResourceDictionary
{
}
