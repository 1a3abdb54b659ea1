using Microsoft.Maui.Controls;
using Telerik.Maui.Controls;

namespace TalvoDex.Mobile.Shared.Views;

/// <summary>
/// Gap (missing from the first commit): what the XAML compiler generated for MarkingEditView, whose InitializeComponent
/// is written in code (<c>TalvoDex.Mobile.Views/Views/MarkingEditView.xaml.cs</c>): its named elements and the loader of
/// its busy indicator's content template (the busy content that InitializeComponent sets, shown by a presenter).
/// </summary>
public partial class MarkingEditView
{
    /// <summary>
    /// These stay null until InitializeComponent assigns them, so nothing should read them before
    /// it has run.
    /// </summary>
    private MarkingEditView uxMarkingEditView;
    private Image SplashIcon;
    private TalvoDex.Mobile.Controls.MarkingSpecsControl uxMarkingSpecsControl;
    private RadComboBox uxMarkingType;
    private RadComboBox uxMarkingMessage;
    private TalvoDex.Mobile.Controls.ProductNumericInput uxMarkingQuantityNumericInput;
    private Editor uxMarkingMessageLabel;

    /// <summary>
    /// Each call returns a new, empty ContentPresenter, so no presenter instance is shared between
    /// uses of the template.
    /// </summary>
    private object LoadBusyContentTemplate() => new ContentPresenter();
}
