/*
 * Code-behind whose constructor builds the view's XAML-declared components through
 * InitializeComponent.
 */
namespace TalvoDex.Mobile.Shared.Views;

public partial class ContentSubCategoryView
{
    public ContentSubCategoryView()
    {
        InitializeComponent();
    }
}
