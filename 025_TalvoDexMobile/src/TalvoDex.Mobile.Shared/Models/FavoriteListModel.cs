/*
 * Keeps the customer's favorite lists in memory and passes list operations on to the favorite-list
 * service. LoadAllAsync fetches every list for the customer's branch office, turns each list's
 * products into order-item UI objects in the given color, and refills FavoriteListCollection.
 * Create, update and add-product calls return or extend UI objects built from the service's
 * replies. The two delete calls leave the collection as it is and instead raise OnProductDeleted
 * for each affected product. The class is registered as a singleton, so every consumer shares one
 * collection and one Loaded flag.
 */
using Evmeria.Core.IoC;
using Evmeria.Core.Shared.Attributes;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Mapper;
using TalvoDex.Mobile.Services.Helpers;

namespace TalvoDex.Mobile.Shared.Models
{
    [RegisterDependency(Evmeria.Core.Shared.Enums.Lifespan.Singleton)]
    public class FavoriteListModel : IFavoriteListModel
    {
        #region Readonly & static fields
        private readonly IFavoriteListService _favoriteListService;
        #endregion

        #region events
        /// <summary>
        /// Raised once per removed product, and only after the service reports success; its args
        /// carry the product id and the response's InFavoriteList flag.
        /// </summary>
        public event ProductDeletedEventHandler OnProductDeleted;
        #endregion

        #region Properties

        public FavoriteListUICollection FavoriteListCollection { get; set; } = new FavoriteListUICollection();
        #endregion

        #region Constructors

        public FavoriteListModel()
        {
            // The service is looked up once, when the model is built, and every later call reuses
            // it.
            _favoriteListService = DependencyLocator.GetInstance<IFavoriteListService>();           
        }
        #endregion

        #region Methods

        public async Task<FavoriteListUI> SaveAsync(string listName)
        {
            var favoriteListDTO = await _favoriteListService.CreateAsync(listName);
            // A null reply from the service gives null rather than a UI object; the new list is
            // not added to FavoriteListCollection.
            return favoriteListDTO == null ? null : new FavoriteListUI(favoriteListDTO);
        }

        public async Task<FavoriteListUI> UpdateAsync(FavoriteListUI favoriteList)
        {
            var favoriteListDTO = favoriteList.GetDTO();
            var updateFavoriteListDTO = await _favoriteListService.Update(favoriteListDTO);
            // Returns a new FavoriteListUI built from the service reply rather than the instance
            // passed in, or null when the reply is null.
            return updateFavoriteListDTO == null ? null : new FavoriteListUI(updateFavoriteListDTO);
        }

        public async Task LoadAllAsync(Microsoft.Maui.Graphics.Color primaryColor)
        {
            // This is set before any await, so Loaded reads true as soon as a load starts, even if
            // the load later throws or the service returns null.
            Loaded = true;
            var branchOffice = await CustomerHelper.GetBranchOfficeAsync();

            var favoriteListDTO = await _favoriteListService.GetCollectionAsync(new FavoriteListQueryDTO { BranchOfficeId = branchOffice.Id });
            // A null reply leaves the previous collection in place; only a non-null reply clears
            // and refills it.
            if (favoriteListDTO != null)
            {
                FavoriteListCollection.Clear();
                var favoriteListUICollection = favoriteListDTO
                    .Select(list =>
                    {
                        // Each list's products become order-item UI objects tinted with
                        // primaryColor and are attached to that list's UI wrapper; Select is
                        // deferred, so this runs when AddRange enumerates it.
                        var orderitemUICollection = ProductMapper.ToOrderItemUICollection(String.Empty, primaryColor, list.Products.ToList());
                        var favoriteListUI = new FavoriteListUI(list);
                        favoriteListUI.AddProducts(orderitemUICollection);
                        return favoriteListUI;
                    }
                );
                FavoriteListCollection.AddRange(favoriteListUICollection);
            }
        }

        public async Task<DeleteProductFavoriteListResponseDTO> DeleteProductAsync(Guid listId, Guid productId)
        {
            var response = await _favoriteListService.DeleteProductAsync(listId, productId);
            // Subscribers hear only about successful deletions, and the local lists are not edited
            // here.
            if (response.Successful)
            {
                OnProductDeleted?.Invoke(new FavoriteListProductDeletedEventArgs
                {
                    InFavoriteList = response.InFavoriteList,
                    ProductId = response.ProductId,
                });
            }
            return response;
        }

        public async Task<AddProductFavoriteListResponseDTO> SaveProductAsync(FavoriteListUI list, OrderItemUI orderItem)
        {
            var product = orderItem.Product;
            var addProductResponse = await _favoriteListService.AddProductAsync(list.Id, product.Id);
            // The order item is added to the local list only after the service confirms the add.
            if (addProductResponse.Successful)
            {
                list.AddProduct(orderItem);
            }
            return addProductResponse;
        }

        public async Task<DeleteFavoriteListResponseDTO> DeleteAsync(Guid listId)
        {
            var response = await _favoriteListService.DeleteAsync(listId);
            if (response.Successful)
            {
                // Deleting a whole list raises one OnProductDeleted event for each product the
                // service reports as removed.
                foreach (var product in response.DeletedProducts)
                {
                    OnProductDeleted?.Invoke(new FavoriteListProductDeletedEventArgs { InFavoriteList = product.InFavoriteList, ProductId = product.ProductId });
                }
            }
            return response;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Becomes true on the first LoadAllAsync call and is never reset.
        /// </summary>
        public bool Loaded
        {
            get; private set;
        }
        #endregion
    }

    /// <summary>
    /// Payload for OnProductDeleted; InFavoriteList is copied directly from the service response.
    /// </summary>
    public class FavoriteListProductDeletedEventArgs : EventArgs
    {
        public Guid ProductId { get; set; }
        public bool InFavoriteList { get; set; }
    }
}
