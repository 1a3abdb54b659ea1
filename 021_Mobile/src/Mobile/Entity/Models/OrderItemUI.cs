/*
 * A cart or order line that wraps a ProductUI and forwards its image paths, maximum quantity,
 * discount and favourite flag to it. ItemQuantity (double) and the inherited Quantity (int) are
 * kept in step both ways. Setting ItemQuantity truncates into Quantity, and a Quantity change
 * notification copies the value back. OrderItemUICollection returns the wrapped products.
 */
using Evmeria.Core.Mvvm;
using Microsoft.Maui.Graphics;
using TalvoDex.Core.DTO;
using System.Collections.Generic;

namespace TalvoDex.Mobile.Entity
{
    public class OrderItemUI : OrderItemDTO, IImagePaths
    {
        private double _itemQuantity;
        private bool _isMarked;

        /// <summary>
        /// Product is assigned twice because this class hides the base Product with a
        /// ProductUI-typed one, and both must point to the same object so base-typed callers see it
        /// too.
        /// </summary>
        public OrderItemUI(ProductUI productUI)
        {
            Product = productUI;
            base.Product = productUI;

            DistributorName = productUI.DistributorName;
            // Listens to its own notifications so that a Quantity change raised by the base flows
            // back into ItemQuantity.
            PropertyChanged += OrderItemUI_PropertyChanged;
        }
        private void OrderItemUI_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if(e.PropertyName.Equals("Quantity"))
            {
                ItemQuantity = Quantity;
            }
        }

        public double ItemQuantity
        {
            get { return _itemQuantity; }
            set 
            { 
                // Truncates toward zero: 2.9 gives Quantity 2, while ItemQuantity keeps 2.9.
                Quantity = (int)value;                
                SetProperty(ref _itemQuantity, value);
            }
        }

        public double MaxQuantity => Product.MaxQuantity;

        public bool DiscountStickerVisible => Product.DiscountPercentage > 0;
        /// <summary>
        /// A stored percentage of 15 becomes 0.15 here.
        /// </summary>
        public decimal DiscountPercentage => Product.DiscountPercentage/100;

        /// <summary>
        /// Writes through to the product and raises the notification on this wrapper, because the
        /// product's own change is not relayed here.
        /// </summary>
        public bool InFavoriteList
        {
            get { return Product.InFavoriteList; }
            set 
            {
            	Product.InFavoriteList = value;
                OnPropertyChanged(nameof(InFavoriteList));
            }
        }

        public ProductUI Product { get; set; }

        public string ImageFullPath => Product.ImageFullPath;
        public string LoadingImagePath => Product.LoadingImagePath;
        public string ErrorImagePath => Product.ErrorImagePath;
        public bool IsMarked 
        {
            get { return _isMarked; }
            set { SetProperty(ref _isMarked, value); }
        }


        public Color? PrimaryColor { get; set; }
        public string DistributorName { get; set; }
    }

    public class OrderItemUICollection : ObservableList<OrderItemUI>
    {
        public OrderItemUICollection() { }

        public OrderItemUICollection(IEnumerable<OrderItemUI> collection)
            : base(collection){ }

        /// <summary>
        /// Returns a new list in collection order; changing that list does not change the
        /// collection.
        /// </summary>
        public List<ProductUI> GetProducts()
        {
            List<ProductUI> products = new List<ProductUI>();

            foreach (var product in this)
            {
                products.Add(product.Product);
            }

            return products;
        }
    }
}
