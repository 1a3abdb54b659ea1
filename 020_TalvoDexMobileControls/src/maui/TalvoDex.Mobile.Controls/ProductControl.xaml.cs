/*
 * Builds the product view by loading its XAML, setting up image-loading handlers, subscribing to
 * the Loaded event and copying the control's current size into the content's minimum size.
 */
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;
using System.Runtime.CompilerServices;
using Font = Microsoft.Maui.Font;
using Label = Microsoft.Maui.Controls.Label;
using ScrollView = Microsoft.Maui.Controls.ScrollView;
using Shadow = Microsoft.Maui.Controls.Shadow;
using View = Microsoft.Maui.Controls.View;
using VerticalStackLayout = Microsoft.Maui.Controls.VerticalStackLayout;

namespace TalvoDex.Mobile.Controls;

public partial class ProductControl : ContentView
{
    public ProductControl()
    {
        // This has to run first, because it creates the Content that the minimum-size lines below
        // read and change.
        InitializeComponent();

        // Configure FFImageLoading handlers first
        ConfigureFFImageLoadingHandlers();

        this.Loaded += ProductControlLoaded;
        // Height and Width are read here in the constructor, so they hold whatever size the
        // control has before any layout pass.
        this.Content.MinimumHeightRequest = Height;
        this.Content.MinimumWidthRequest = Width;
    }
}
