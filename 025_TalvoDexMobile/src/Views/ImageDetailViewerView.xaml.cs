/*
 * Code-behind for a page whose constructor only builds its XAML-declared layout.
 */
namespace TalvoDex.Mobile.Shared.Views;

public partial class ImageDetailViewerView : Evmeria.Mobile.Core.ContentPage
{
    public ImageDetailViewerView()
    {
        InitializeComponent();
    }
}
