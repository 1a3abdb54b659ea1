/*
 * Builds a content view whose layout comes from its compiled XAML markup and which starts out
 * read-only each time it is constructed.
 */
using CommunityToolkit.Maui.Core.Primitives;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls.Xaml;
using TalvoDex.Core.Shared.Constants;
using TalvoDex.Core.Shared.DTO;
using TalvoDex.Core.Shared.Enums;
using TalvoDex.Mobile.Controls.Controls;
using TalvoDex.Mobile.Entities;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;
using Telerik.Maui.Controls.Buttons;
using Telerik.Maui.Controls.Compatibility;
using Telerik.Maui.Controls.Compatibility.Popup;
using Telerik.XamlAddons;

namespace TalvoDex.Mobile.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SignUpComercialInformationB2BControl : ContentView
{
    public SignUpComercialInformationB2BControl()
    {
        // Loads the compiled XAML, so the named elements exist before any code below touches them.
        InitializeComponent();
        // Set after InitializeComponent so this value wins over any IsReadOnly value the XAML
        // markup assigns.
        IsReadOnly = true;
    }
}
