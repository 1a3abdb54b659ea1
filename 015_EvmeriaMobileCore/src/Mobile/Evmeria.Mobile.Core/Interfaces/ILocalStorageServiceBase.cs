/*
 * Storage contract for LocalEntityBase records alongside a custom entity type. Generic overloads
 * take or name TCustomEntity and answer with responses typed by both, while non-generic ones
 * return plain QueryResponse or QueryCollectionResponse. Reads go by id, filter expression or
 * request; writes add, update or save changes with a status, message and extended properties;
 * deletes go by id, by everything, or by the custom type argument.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Shared.Enums;
using Evmeria.Mobile.Core.Entity;
using Evmeria.Mobile.Core.Entity.Models;
using Evmeria.Mobile.Core.Enums;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Evmeria.Mobile.Core.Interfaces;

public interface ILocalStorageServiceBase<TLocalEntity>
    where TLocalEntity : LocalEntityBase
{
    #region read

    /// <summary>
    /// The generic form answers with a LocalStorageResponse typed by TCustomEntity; the plain form
    /// below gives a QueryResponse.
    /// </summary>
    LocalStorageResponse<TLocalEntity, TCustomEntity> GetById<TCustomEntity>(Guid id) where TCustomEntity : class;

    QueryResponse<TLocalEntity> GetById(Guid id);

    LocalStorageResponse<TLocalEntity, TCustomEntity> Get<TCustomEntity>(Expression<Func<TLocalEntity, bool>> filter) where TCustomEntity : class;

    LocalStorageResponse<TLocalEntity, TCustomEntity> Get<TCustomEntity>(Entity.LocalStorageRequest<TLocalEntity> localStorageRequest) where TCustomEntity : class;

    QueryResponse<TLocalEntity> Get(Expression<Func<TLocalEntity, bool>> filter);

    QueryResponse<TLocalEntity> Get(Entity.LocalStorageRequest<TLocalEntity> localStorageRequest);

    /// <summary>
    /// A call GetAll&lt;T&gt;() with no arguments binds here rather than to the next overload,
    /// because C# prefers the candidate without defaulted parameters.
    /// </summary>
    LocalStorageCollectionResponse<TLocalEntity, TCustomEntity> GetAll<TCustomEntity>() where TCustomEntity : class;

    /// <summary>
    /// Filter and orderBy default to null, and ordering defaults to ascending.
    /// </summary>
    LocalStorageCollectionResponse<TLocalEntity, TCustomEntity> GetAll<TCustomEntity>(Expression<Func<TLocalEntity, bool>> filter = null, Expression<Func<TLocalEntity, object>> orderBy = null, OrderByType orderByType = OrderByType.Asc) where TCustomEntity : class;

    LocalStorageCollectionResponse<TLocalEntity, TCustomEntity> GetAll<TCustomEntity>(Entity.LocalStorageRequest<TLocalEntity> localStorageRequest) where TCustomEntity : class;

    /// <summary>
    /// The same binding rule applies: GetAll() picks this overload over the all-default overload
    /// below.
    /// </summary>
    QueryCollectionResponse<TLocalEntity> GetAll();

    QueryCollectionResponse<TLocalEntity> GetAll(Expression<Func<TLocalEntity, bool>> filter = null, Expression<Func<TLocalEntity, object>> orderBy = null, OrderByType orderByType = OrderByType.Asc);

    QueryCollectionResponse<TLocalEntity> GetAll(Entity.LocalStorageRequest<TLocalEntity> localStorageRequest);

    #endregion

    #region create

    /// <summary>
    /// The single request type yields a single response, and the collection request type yields a
    /// collection response.
    /// </summary>
    LocalStorageResponse<TLocalEntity, TCustomEntity> SaveChanges<TCustomEntity>(Entity.LocalStorageSaveChangesRequest<TCustomEntity> localStorageSaveChangesRequest) where TCustomEntity : class;

    LocalStorageCollectionResponse<TLocalEntity, TCustomEntity> SaveChanges<TCustomEntity>(Entity.LocalStorageSaveChangesCollectionRequest<TCustomEntity> localStorageSaveChangesCollectionRequest) where TCustomEntity : class;

    /// <summary>
    /// New records default to Pending status, with no message and no extended properties.
    /// </summary>
    LocalStorageResponse<TLocalEntity, TCustomEntity> Add<TCustomEntity>(TCustomEntity customEntity, LocalStorageStatusEnum localStorageStatus = LocalStorageStatusEnum.Pending, string statusMessage = default, LocalEntityExtendedProperties extendedProperties = default) where TCustomEntity : class;

    /// <summary>
    /// Collections must state a storage mode, Single or Multiple, which has no default.
    /// </summary>
    LocalStorageCollectionResponse<TLocalEntity, TCustomEntity> Add<TCustomEntity>(ICollection<TCustomEntity> customEntityCollection, LocalStorageModeEnum localStorageMode, LocalStorageStatusEnum localStorageStatus = LocalStorageStatusEnum.Pending, string statusMessage = default, LocalEntityExtendedProperties extendedProperties = default) where TCustomEntity : class;

    #endregion

    #region update

    /// <summary>
    /// Targets an existing record by id; unlike Add, the status has no default and must be given.
    /// </summary>
    LocalStorageResponse<TLocalEntity, TCustomEntity> Update<TCustomEntity>(Guid localEntityId, TCustomEntity customEntity, LocalStorageStatusEnum localStorageStatus, string statusMessage = default, LocalEntityExtendedProperties extendedProperties = default) where TCustomEntity : class;

    #endregion

    #region delete

    QueryResponse<TLocalEntity> Delete(Guid localEntityId);

    /// <summary>
    /// The non-generic and generic DeleteAll differ only by the TCustomEntity type argument.
    /// </summary>
    QueryResponse<TLocalEntity> DeleteAll();

    QueryResponse<TLocalEntity> DeleteAll<TCustomEntity>() where TCustomEntity : class;

    #endregion

}
