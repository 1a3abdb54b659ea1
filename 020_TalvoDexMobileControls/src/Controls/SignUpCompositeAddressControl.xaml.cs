using TalvoDex.Core.DTO.Common;
using TalvoDex.Core.DTO.User;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Services.Common;
using TalvoDex.Mobile.Services.Store;

namespace TalvoDex.Mobile.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SignUpCompositeAddressControl : ContentView
{
}
