using Microsoft.Maui.Controls;

namespace TalvoDex.Mobile.Shared.Views;

/// <summary>
/// Gap (missing from the first commit): what the XAML compiler generated for SalesAdvisorView, whose InitializeComponent
/// is written in code (<c>Evmeria.TalvoDex.Mobile.Views.Shared/Views/SalesAdvisorView.xaml.cs</c>): its named elements,
/// and the template loaders that it gives the list, which build the group header and the item from the templates that
/// the other pieces of the class write (CreateAccountGroupHeaderTemplate, CreateSalesAdvisorItemTemplate).
/// </summary>
public partial class SalesAdvisorView
{
    private Telerik.Maui.Controls.RadCollectionView uxSalesAdvisorlist;
    private TalvoDex.Mobile.Controls.RatingControl uxRatingControl;

    private sealed class GroupHeaderTemplateLoader
    {
        public SalesAdvisorView root;

        public object LoadDataTemplate() => root.CreateAccountGroupHeaderTemplate().CreateContent();
    }

    private sealed class ItemTemplateLoader
    {
        public SalesAdvisorView root;

        public object LoadDataTemplate() => root.CreateSalesAdvisorItemTemplate().CreateContent();
    }
}
