/*
 * A related product card with a favourite flag that writes through to its product information,
 * plus two quantity views: Quantity (int) and ItemQuantity (double). Setting ItemQuantity
 * truncates into Quantity, whose notification makes the owning collection raise ItemChanged.
 * SetItemQuantity writes both fields but raises only the ItemQuantity notification.
 */
using Evmeria.Core.Mvvm;

namespace TalvoDex.Mobile.Entity
{
    public class RelatedProductStoreCardUI : BindableBase
    {
        /// <summary>
        /// Writing this public field directly raises no notification; the Quantity property is the
        /// path that notifies.
        /// </summary>
        public int _quantity;
        public string ImageFullPath { get; set; }
        public RelatedProductInformationUI RelatedProductInformation { get; set; }
        /// <summary>
        /// Writes through to the product information and notifies on this card.
        /// </summary>
        public bool InFavoriteList
        {
            get { return RelatedProductInformation.InFavoriteList; }
            set
            {
                RelatedProductInformation.InFavoriteList = value;
                OnPropertyChanged(nameof(InFavoriteList));
            }
        }
        public string BackgroundColorHexMobile { get; set; }
        public string BackgroundColorHexWeb { get; set; }
        public int Quantity
        {
            get { return _quantity; }
            set { SetProperty(ref _quantity, value); }
        }
        private double _itemQuantity;

        public double ItemQuantity
        {
            get { return _itemQuantity; }
            set
            {
                // Truncates toward zero: 3.7 sets Quantity to 3 and ItemQuantity to 3.7.
                Quantity = (int)value;
                SetProperty(ref _itemQuantity, value);
            }
        }

        /// <summary>
        /// Raises no Quantity notification, so the collection's ItemChanged does not fire; 2.5
        /// stores 2 and 2.5.
        /// </summary>
        public void SetItemQuantity(double value)
        {
            _quantity = (int)value;
            _itemQuantity = value;
            OnPropertyChanged(nameof(ItemQuantity));
        }
    }
}
