/*
 * Contract for the model behind favorite lists. It holds a FavoriteListUICollection, exposes a
 * read-only Loaded flag and an OnProductDeleted event. It offers async operations to load all
 * lists with a given primary color, to create, update or delete a list by id, and to add or remove
 * a product in a list.
 */
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Entity;
using System;
using System.Threading.Tasks;
using Microsoft.Maui.Graphics;

namespace TalvoDex.Mobile.Shared.Models
{
    public interface IFavoriteListModel
    {
        FavoriteListUICollection FavoriteListCollection { get; set; }
        bool Loaded { get; }

        event ProductDeletedEventHandler OnProductDeleted;

        Task LoadAllAsync(Color primaryColor);
        Task<FavoriteListUI> SaveAsync(string listName);
        Task<FavoriteListUI> UpdateAsync(FavoriteListUI favoriteListContainer);
        Task<DeleteFavoriteListResponseDTO> DeleteAsync(Guid listId);
        Task<AddProductFavoriteListResponseDTO> SaveProductAsync(FavoriteListUI list, OrderItemUI orderItem);
        Task<DeleteProductFavoriteListResponseDTO> DeleteProductAsync(Guid listId, Guid productId);
    }
}
