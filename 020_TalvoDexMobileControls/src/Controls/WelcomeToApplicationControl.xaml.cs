/*
 * Code-behind for a content view whose layout is loaded from its paired XAML when constructed.
 */
namespace TalvoDex.Mobile.Controls;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using TalvoDex.Core.DTO;

public partial class WelcomeToApplicationControl : ContentView
{
    public WelcomeToApplicationControl()
    {
        this.InitializeComponent();
    }
}
