using Microsoft.Maui.Controls;
using TalvoDex.Mobile.Controls;

namespace TalvoDex.Mobile.Shared.Views;

/// <summary>
/// Gap (missing from the first commit): what the XAML compiler generated for CategoriesView, whose InitializeComponent
/// is written in code (<c>Views/CategoriesView.cs</c>): its named elements, and the template loaders that it gives its
/// two lists. A department is built by the department template of <c>Mobile/TalvoDex.Mobile.Shared/Views/CategoriesView.xaml.cs</c>;
/// a category shows its name and is tapped through CategoriesViewModel.CategoryTappedCommand.
/// </summary>
public partial class CategoriesView
{
    private SearchProductsControl uxSearchProductsControl;
    private CollectionView UxDepartmentCollectionView;
    private CollectionView UxCategoryCollectionView;
    private UpdateCustomerInformationControl uxUpdateCustomerInformationControl;
    private NewsViewerControl UxNewsViewer;

    private sealed class DepartmentItemTemplate
    {
        public CategoriesView root;

        public object LoadDataTemplate() => root.LoadDataTemplate();
    }

    private sealed class CategoryItemTemplate
    {
        public CategoriesView root;

        public object LoadDataTemplate()
        {
            var name = new Label();
            name.SetBinding(Label.TextProperty, "Name");
            var tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.CategoryTappedCommand", source: root.UxCategoryCollectionView));
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            name.GestureRecognizers.Add(tap);
            return name;
        }
    }
}
