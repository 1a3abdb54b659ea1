using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Resources;

namespace TalvoDex.Mobile.Controls;

public partial class MyOrdersControl : ContentView
{
}
