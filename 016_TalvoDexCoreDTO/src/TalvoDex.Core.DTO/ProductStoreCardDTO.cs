/*
 * Bindable store product card that keeps an integer Quantity in step with a fractional
 * ItemQuantity and forwards favourite state to its ProductStoreInformation.
 */
using Evmeria.Core.Mvvm;
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class ProductStoreCardDTO : BindableBase
    {
        public int _quantity;
        public int Quantity
        {
            get => _quantity;
            set => SetProperty(ref _quantity, value);
        }

		private double _itemQuantity;
		public double ItemQuantity
		{
			get => _itemQuantity;
			// Setting ItemQuantity first sets Quantity to the value truncated toward zero through
			// SetProperty, e.g. 2.7 gives 2 and -1.5 gives -1, then stores the exact value.
			set
			{
				Quantity = (int)value;
				SetProperty(ref _itemQuantity, value);
			}
		}


		/// <summary>
		/// Writes both backing fields directly, so no notification is requested for Quantity and
		/// ItemQuantity is notified even when the value did not change.
		/// </summary>
		public void SetItemQuantity(double value)
		{
			_quantity = (int)value;
			_itemQuantity = value;
			OnPropertyChanged(nameof(ItemQuantity));
		}

		public string ImageFullPath { get; set; }        
        public List<CardNavigationInformationDTO> CardNavigationInformationList { get; set; } = new List<CardNavigationInformationDTO>();
        public CardNavigationInformationDTO NavigationInformation { get; set; }    
        public ProductStoreInformationDTO ProductStoreInformation { get; set; }
        /// <summary>
        /// Delegates to ProductStoreInformation, which must be non-null before either accessor
        /// runs.
        /// </summary>
        public bool InFavoriteList 
        {
            get => ProductStoreInformation.InFavoriteList;
            set
            {
                ProductStoreInformation.InFavoriteList = value ;
                OnPropertyChanged();
            }       
        }
        public SoldOutInformationDTO SoldOutInformation { get; set; }                                 
        public bool HasSoldOutInformation => SoldOutInformation != null;
        public string BackgroundColorHexMobile { get; set; }
        public string BackgroundColorHexWeb { get; set; }
    }
}
