using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;

namespace TalvoDex.Mobile.Controls;

public partial class CustomerAddressFormControl : ContentView
{
}
