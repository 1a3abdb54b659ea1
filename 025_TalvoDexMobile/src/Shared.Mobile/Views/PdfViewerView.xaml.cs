/*
 * Page code-behind whose only behaviour is building its markup-defined layout on construction.
 */
using Evmeria.Core.Configuration;
using TalvoDex.Mobile.Shared.ViewModels;
using Evmeria.Mobile.Core;

namespace TalvoDex.Mobile.Shared.Views;

public partial class PdfViewerView : Evmeria.Mobile.Core.ContentPage
{
    #region Constructors
    public PdfViewerView()
    {
        // Loads the paired XAML markup; named elements stay null until this runs.
        InitializeComponent();
    }
    #endregion
}
