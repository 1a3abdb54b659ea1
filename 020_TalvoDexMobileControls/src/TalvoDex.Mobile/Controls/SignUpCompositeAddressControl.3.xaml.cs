using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Entity.Constant;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Interfaces;
using TalvoDex.Mobile.Utilities;

namespace TalvoDex.Mobile.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SignUpCompositeAddressControl : ContentView
{

}
