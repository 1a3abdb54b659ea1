namespace TalvoDex.Mobile.Controls;

using CommunityToolkit.Maui.Core.Extensions;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Extensions;

public partial class WelcomeToApplicationControl : ContentView
{
    public WelcomeToApplicationControl()
    {
        this.InitializeComponent();
    }
}
