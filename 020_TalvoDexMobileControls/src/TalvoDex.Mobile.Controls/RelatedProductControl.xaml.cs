/*
 * A content view whose layout comes from build-time compiled XAML, loaded when it is constructed.
 */
using TalvoDex.Mobile.Converters;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;

namespace TalvoDex.Mobile.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class RelatedProductControl : ContentView
{
    public RelatedProductControl()
    {
        // Builds the XAML content; named elements stay unset until this returns.
        InitializeComponent();
    }
}
