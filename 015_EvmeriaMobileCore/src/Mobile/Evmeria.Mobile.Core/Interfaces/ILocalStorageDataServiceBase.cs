/*
 * CRUD contract over local entities, returning single or collection query responses; each write
 * has a one-entity overload and a collection overload.
 */
using System.Collections.Generic;
using Evmeria.Core.Api;
using Evmeria.Mobile.Core.Entity.Models;

namespace Evmeria.Mobile.Core.Interfaces;

public interface ILocalStorageDataServiceBase<TLocalEntity> 
    where TLocalEntity : LocalEntityBase
{
    #region read

    /// <summary>
    /// Get and GetAll both take a LocalStorageRequest and differ only in the shape of the response.
    /// </summary>
    QueryResponse<TLocalEntity> Get(Entity.LocalStorageRequest<TLocalEntity> localStorageRequest);

    QueryCollectionResponse<TLocalEntity> GetAll(Entity.LocalStorageRequest<TLocalEntity> localStorageRequest);

    #endregion

    #region create

    QueryResponse<TLocalEntity> Add(TLocalEntity localEntity);

    QueryCollectionResponse<TLocalEntity> Add(ICollection<TLocalEntity> localEntityCollection);

    #endregion

    #region update

    QueryResponse<TLocalEntity> Update(TLocalEntity localEntity);

    QueryCollectionResponse<TLocalEntity> Update(ICollection<TLocalEntity> localEntityCollection);

    #endregion

    #region delete

    QueryResponse<TLocalEntity> Delete(TLocalEntity localEntity);

    QueryCollectionResponse<TLocalEntity> Delete(ICollection<TLocalEntity> localEntityCollection);

    /// <summary>
    /// DeleteAll has an untargeted form and a form that takes an entity name string.
    /// </summary>
    QueryResponse<TLocalEntity> DeleteAll();

    QueryResponse<TLocalEntity> DeleteAll(string entityName);

    #endregion

}
