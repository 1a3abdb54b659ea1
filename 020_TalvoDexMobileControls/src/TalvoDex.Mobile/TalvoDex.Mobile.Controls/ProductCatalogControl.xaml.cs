/*
 * Hosts a product collection whose remaining-items threshold is switched by scroll direction: -1,
 * which disables MAUI's threshold-reached event, while scrolling up, and 0 otherwise.
 */
using Evmeria.Mobile.Core;
using TalvoDex.Mobile.Controls;

namespace TalvoDex.Mobile.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ProductCatalogControl : ContentView
{
    /// <summary>
    /// Set only while the scroll handler runs, so a re-entrant call returns at once.
    /// </summary>
    bool _isScrolling = false;
    
    public ProductCatalogControl()
	{
		InitializeComponent();
	}

    private void UxProductCollection_Scrolled(object sender, ItemsViewScrolledEventArgs e)
    {
        if (_isScrolling)
        {
            return;
        }

        _isScrolling = true;

        // A zero delta takes the else branch and restores 0.
        if (e.VerticalDelta < 0)
        {
            if (UxProductCollection.RemainingItemsThreshold.Equals(0))
            {
                UxProductCollection.RemainingItemsThreshold = -1;
            }
        }
        else
        {
            if (UxProductCollection.RemainingItemsThreshold.Equals(-1))
            {
                UxProductCollection.RemainingItemsThreshold = 0;
            }
        }

        _isScrolling = false;
    }
}
