using TalvoDex.Core.DTO;

namespace TalvoDex.Mobile.Entity
{
    /// <summary>
    /// Entity that represent the Category entities in the UI layer
    /// </summary>
    public class CategoriesItemUI : ProductBrand
    {
        private bool _isSelected;

        public CategoriesItemUI()
        {

        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                SetProperty(ref _isSelected, value);
            }
        }
    }
}
