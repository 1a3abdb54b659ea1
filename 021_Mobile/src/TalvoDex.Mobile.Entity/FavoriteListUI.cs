using Evmeria.Core.Mvvm;
using TalvoDex.Core.DTO;
using System;
using System.Linq;

namespace TalvoDex.Mobile.Entity
{
    /// <summary>
    /// Representación UI de la lista de favorito
    /// </summary>
    public class FavoriteListUI : BindableBase
    {
        #region Propiedades

        /// <summary>
        /// Propiedad que devuelve la información de la lista de favorito sin formato UI
        /// </summary>
        private FavoriteListDTO _favoriteListDTO { get; }

        private void Items_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
            {
                OrderItemUI deletedProduct = e.OldItems[0] as OrderItemUI;
                _favoriteListDTO.Products = _favoriteListDTO.Products.Where(product => product.ProductBranchOfficeId != deletedProduct.Product.Id).ToList();
            }
            RefreshBinding();
        }

        /// <summary>
        /// Colección de Productos
        /// </summary>
        public OrderItemUICollection Items { get; } = new();

        #endregion

        #region Constructores

        /// <summary>
        /// Constructor 
        /// </summary>
        public FavoriteListUI(FavoriteListDTO favoriteListDTO)
        {
            _favoriteListDTO = favoriteListDTO;
            Items.CollectionChanged += Items_CollectionChanged;
        }
        #endregion

        #region Métodos

        /// <summary>
        /// Agregar un producto a una lista de productos.
        /// </summary>
        /// <param name="product">Producto a agregar </param>
        public void AddProduct(OrderItemUI product)
        {
            Items.Add(product);
            OnPropertyChanged(nameof(Count));
        }

        /// <summary>
        /// Agregar una lista de productos
        /// </summary>
        /// <param name="products"></param>
        public void AddProducts(OrderItemUICollection products)
        {
            Items.AddRange(products);
        }

        /// <summary>
        /// Metodo para eliminar producto de una lista de favorito
        /// </summary>
        /// <param name="deletedProduct"></param>
        public void DeleteProduct(OrderItemUI deletedProduct)
        {
            Items.Remove(deletedProduct);
            OnPropertyChanged(nameof(Count));
        }

        /// <summary>
        /// Refrescar binding en la lista de favorito conect UI
        /// </summary>
        public void RefreshBinding()
        {
            OnPropertyChanged(nameof(Name));
            OnPropertyChanged(nameof(Count));
        }
        #endregion

        #region Getters y Setters

        /// <summary>
        /// Nombre de la lista de favorito
        /// </summary>
        public string Name
        {
            get { return _favoriteListDTO.Name; }
            set { _favoriteListDTO.Name = value; }
        }

        /// <summary>
        /// Cantidad de productos que hay en la lista de favorito conect UI
        /// </summary>
        public int Count
        {
            get { return Items.Count; }
        }

        /// <summary>
        /// Devuelve el favoritolist sin formato UI
        /// </summary>
        public FavoriteListDTO GetDTO()
        {
            return _favoriteListDTO;
        }

        public Guid Id
        {
            get { return _favoriteListDTO.Id; }
        }
        #endregion

    }
}
