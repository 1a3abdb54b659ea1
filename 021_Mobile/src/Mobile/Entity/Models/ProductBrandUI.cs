/*
 * Adds a bindable selection flag to ProductBrand, raised through the base class's SetProperty.
 */
using TalvoDex.Core.DTO;

namespace TalvoDex.Mobile.Entity
{
    public class ProductBrandUI : ProductBrand
    {
        private bool _isSelected;
        public ProductBrandUI() { }
        public bool IsSelected 
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value); }
        }
    }
}
