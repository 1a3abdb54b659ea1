/*
 * Favorite list contract that returns bare DTOs rather than Response<T>. It can create a list by
 * name, delete a list, add or remove a product by list and product Guids, and get one list. The
 * collection call takes an optional nullable query that defaults to null.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Proxy.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;
using System;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared;

namespace TalvoDex.Core.FrontOffice.Interfaces;

public interface IFavoriteListService
{
    Task<FavoriteListDTO> CreateAsync(string listName);
    Task<DeleteFavoriteListResponseDTO> DeleteAsync(Guid listId);
    Task<DeleteProductFavoriteListResponseDTO> DeleteProductAsync(Guid listId, Guid productId);
    Task<AddProductFavoriteListResponseDTO> AddProductAsync(Guid listId, Guid productId);
    Task<FavoriteListDTO> GetAsync(Guid id);
    Task<IEnumerable<FavoriteListDTO>> GetCollectionAsync( FavoriteListQueryDTO? favoriteListQuery = null);
    Task<FavoriteListDTO> Update(FavoriteListDTO favoriteList);
}
