/*
 * Code-behind for the notifications view, whose constructor only builds the XAML-defined layout.
 */
using Evmeria.Mobile.Core.Converters;
using TalvoDex.Mobile.Converters;
using TalvoDex.Mobile.Resources;

namespace TalvoDex.Mobile.Shared.Views;

public partial class NotificationsView
{
    public NotificationsView()
    {
        InitializeComponent();
    }
}
