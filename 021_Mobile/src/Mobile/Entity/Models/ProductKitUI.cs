/*
 * A dynamic kit component whose ItemQuantity is held at or above the component's MinQuantity. Each
 * ItemQuantity notification also fires the static ItemQuantityChanged event, so a single handler
 * hears changes from all instances.
 */
using Evmeria.Core.Mvvm;
using TalvoDex.Core.DTO;
using System.Collections.Generic;

namespace TalvoDex.Mobile.Entity
{
    public class ProductKitUI : BindableBase
    {
        private double _itemQuantity;

        public delegate void ItemQuantityChangedEventHandler();
        /// <summary>
        /// Static, so a subscriber receives changes from every kit and stays referenced until it
        /// unsubscribes.
        /// </summary>
        public static event ItemQuantityChangedEventHandler? ItemQuantityChanged;

        public ProductKitUI(StoreCartDynamicKitComponentInformationDTO kitInformation)
        {
            KitInformation = kitInformation;
            PropertyChanged += ProductKitUI_PropertyChanged;
        }

        private void ProductKitUI_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals(nameof(ItemQuantity)))
            {
                ItemQuantityChanged?.Invoke();
            }
        }

        public StoreCartDynamicKitComponentInformationDTO KitInformation { get; set; }

        public double ItemQuantity 
        {
            get { return _itemQuantity; }
            set
            {
                double newValue = value;

                // With MinQuantity 1, setting 0 stores 1 and notifies even if 1 was already
                // stored, so a binding that showed 0 is pushed back to 1.
                if (newValue < KitInformation.MinQuantity)
                {
                    newValue = KitInformation.MinQuantity;
                    _itemQuantity = newValue;
                    OnPropertyChanged(nameof(ItemQuantity));
                }
                else
                {
                    // At or above the minimum, the value goes through SetProperty like any other
                    // bindable property.
                    SetProperty(ref _itemQuantity, newValue);
                }
                
            }
        }
    }

    public class ProductKitUICollection : ObservableList<ProductKitUI>
    {
        public ProductKitUICollection() { }

        public ProductKitUICollection(IEnumerable<ProductKitUI> collection)
            : base(collection) { }
    }
}
