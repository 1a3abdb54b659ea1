namespace TalvoDex.Mobile.Controls;

#region Using
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
#endregion

/// <summary>
/// SignUpCompositeAddressControl.xaml 的交互逻辑
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SignUpCompositeAddressControl : ContentView
{
  #region MyRegion
  #endregion

}
