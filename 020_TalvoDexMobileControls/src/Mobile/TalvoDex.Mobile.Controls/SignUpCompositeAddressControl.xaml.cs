using Evmeria.Mobile.Core;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Resources.Localization;

namespace TalvoDex.Mobile.Controls;




[XamlCompilation(XamlCompilationOptions.Compile)] 
public partial class SignUpCompositeAddressControl : ContentView
{

}
