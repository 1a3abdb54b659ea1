/*
 * Stores any class ("custom entity") as JSON inside local entity rows and reads it back, with each
 * row tagged by the custom type's short name. Typed reads build a filter that also checks
 * EntityName, pass it to the data service, then deserialize Payload into custom objects. Untyped
 * reads return the raw rows unchanged. Writes turn a custom object or collection into one or more
 * rows through MapToLocalEntity, then pick the data service's Add, Update or Delete through
 * dictionaries filled in the constructor. A failed data service result becomes a failed response
 * that carries only its Message.
 */
using Evmeria.Mobile.Core.Entity;
using Evmeria.Mobile.Core.Entity.Models;
using Evmeria.Mobile.Core.Enums;
using Evmeria.Mobile.Core.Interfaces;
using Evmeria.Core.Api;
using Evmeria.Core.Extensions;
using Evmeria.Core.Serialization;
using Evmeria.Core.Shared.Enums;
using Evmeria.Core.Shared.Helpers;
using System.Linq.Expressions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evmeria.Mobile.Core.Services
{
    public abstract class LocalStorageServiceBase<TLocalEntity> : ILocalStorageServiceBase<TLocalEntity>
        where TLocalEntity : LocalEntityBase, new()
    {
        /// <summary>
        /// Every read, write and delete goes through this data service; derived classes can reach
        /// it too.
        /// </summary>
        protected readonly ILocalStorageDataServiceBase<TLocalEntity> _localStorageDataServiceBase;

        /// <summary>
        /// Maps each persistable action to the data service's single-entity method. SaveChanges
        /// indexes it directly, so an action other than Add, Update or Delete throws
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<LocalStoragePersistableActionEnum, PersistableActionDelegate> _persistableActions;
        /// <summary>
        /// Same mapping as the field above, but to the data service's collection overloads, for the
        /// collection SaveChanges.
        /// </summary>
        private Dictionary<LocalStoragePersistableActionEnum, PersistableCollectionActionDelegate> _persistableCollectionActions;

        #region Delegates

        private delegate QueryResponse<TLocalEntity> PersistableActionDelegate(TLocalEntity localEntity);
        private delegate QueryCollectionResponse<TLocalEntity> PersistableCollectionActionDelegate(ICollection<TLocalEntity> localEntityCollection);

        #endregion //Delegates

        #region Constructors

        public LocalStorageServiceBase(ILocalStorageDataServiceBase<TLocalEntity> localStorageDataServiceBase)
        {
            // GetType gives the runtime type, so this holds the derived class name, not the base
            // name.
            ClassName = GetType().Name;

            _localStorageDataServiceBase = localStorageDataServiceBase;

            // The delegates bind to whatever instance the field holds at this moment, so the field
            // must be assigned before this call.
            InitializePersistableActionsDelegated();
        }

        #endregion //Constructors

        #region Properties

        protected string ClassName { get; }

        #endregion //Properties

        #region Methods

        #region InitializePersistableActionsDelegated

        private void InitializePersistableActionsDelegated()
        {
            // Each method group resolves to the overload that matches the dictionary's delegate
            // type: the single-entity overloads here and the ICollection overloads in the
            // dictionary below.
            _persistableActions = new()
            {
                { LocalStoragePersistableActionEnum.Add, _localStorageDataServiceBase.Add },
                { LocalStoragePersistableActionEnum.Update, _localStorageDataServiceBase.Update },
                { LocalStoragePersistableActionEnum.Delete, _localStorageDataServiceBase.Delete }
            };

            _persistableCollectionActions = new()
            {
                { LocalStoragePersistableActionEnum.Add, _localStorageDataServiceBase.Add },
                { LocalStoragePersistableActionEnum.Update, _localStorageDataServiceBase.Update },
                { LocalStoragePersistableActionEnum.Delete, _localStorageDataServiceBase.Delete }
            };
        }

        #endregion //InitializePersistableActionsDelegated

        #region Get

        /// <summary>
        /// Matches the id and also requires EntityName to equal TCustomEntity's name, so an id
        /// stored under another type gives no custom entity.
        /// </summary>
        public LocalStorageResponse<TLocalEntity, TCustomEntity> GetById<TCustomEntity>(Guid id)
            where TCustomEntity : class
        {
            LocalStorageRequest<TLocalEntity> localStorageRequest = new()
            {
                Filter = GetFilterRequest<TCustomEntity>(f => f.Id.Equals(id))
            };

            return Get<TCustomEntity>(localStorageRequest);
        }

        /// <summary>
        /// Has no entity-name condition, so it returns the row for this id whatever type its
        /// payload holds.
        /// </summary>
        public QueryResponse<TLocalEntity> GetById(Guid id)
        {
            LocalStorageRequest<TLocalEntity> localStorageRequest = new()
            {
                Filter = f => f.Id.Equals(id)
            };

            return Get(localStorageRequest);
        }

        public LocalStorageResponse<TLocalEntity, TCustomEntity> Get<TCustomEntity>(Expression<Func<TLocalEntity, bool>> filter)
            where TCustomEntity : class
        {
            LocalStorageRequest<TLocalEntity> localStorageRequest = new()
            {
                Filter = GetFilterRequest<TCustomEntity>(filter)
            };

            return Get<TCustomEntity>(localStorageRequest);
        }

        /// <summary>
        /// Overwrites the caller's request Filter with the combined filter. Passing the same
        /// request object in again adds another copy of the name condition.
        /// </summary>
        public LocalStorageResponse<TLocalEntity, TCustomEntity> Get<TCustomEntity>(LocalStorageRequest<TLocalEntity> localStorageRequest)
            where TCustomEntity : class
        {
            localStorageRequest.Filter = GetFilterRequest<TCustomEntity>(localStorageRequest.Filter);

            QueryResponse<TLocalEntity> serviceResult = _localStorageDataServiceBase.Get(localStorageRequest);

            // On failure only Message is copied, so LocalEntity and CustomEntity stay at their
            // defaults.
            if (serviceResult.Successful.Equals(false))
            {
                return new()
                {
                    Successful = false,
                    Message = serviceResult.Message
                };
            }

            // Payload always holds a JSON array, because even a single saved object is wrapped in
            // a list, so the code reads a collection and takes its first element. A null Entity or
            // Payload gives a null CustomEntity while Successful is still true.
            ICollection<TCustomEntity> customEntityCollection = serviceResult.Entity?.Payload?.Deserialize<ICollection<TCustomEntity>>(SerializerType.NewtonsoftJson);

            return new()
            {
                Successful = true,
                LocalEntity = serviceResult.Entity,
                CustomEntity = customEntityCollection?.FirstOrDefault()
            };
        }

        public QueryResponse<TLocalEntity> Get(Expression<Func<TLocalEntity, bool>> filter)
        {
            LocalStorageRequest<TLocalEntity> localStorageRequest = new()
            {
                Filter = filter
            };

            return Get(localStorageRequest);
        }

        /// <summary>
        /// Builds a fresh response that carries only Entity from the data service result.
        /// </summary>
        public QueryResponse<TLocalEntity> Get(LocalStorageRequest<TLocalEntity> localStorageRequest)
        {
            QueryResponse<TLocalEntity> serviceResult = _localStorageDataServiceBase.Get(localStorageRequest);

            if (serviceResult.Successful.Equals(false))
            {
                return new()
                {
                    Successful = false,
                    Message = serviceResult.Message
                };
            }

            return new QueryResponse<TLocalEntity>
            {
                Successful = true,
                Entity = serviceResult.Entity
            };
        }

        public LocalStorageCollectionResponse<TLocalEntity, TCustomEntity> GetAll<TCustomEntity>()
            where TCustomEntity : class
        {
            // A null filter leaves only the entity-name condition. With no orderBy, OrderByType
            // has no effect.
            return GetAll<TCustomEntity>(null, null, OrderByType.OrderBy);
        }

        public LocalStorageCollectionResponse<TLocalEntity, TCustomEntity> GetAll<TCustomEntity>(Expression<Func<TLocalEntity, bool>> filter = null, Expression<Func<TLocalEntity, object>> orderBy = null, OrderByType orderByType = OrderByType.OrderBy)
            where TCustomEntity : class
        {
            LocalStorageRequest<TLocalEntity> localStorageRequest = new()
            {
                Filter = GetFilterRequest<TCustomEntity>(filter)
            };

            // Ordering is added only when a selector is given; orderByType alone is ignored.
            if (orderBy != null)
            {
                localStorageRequest.AddOrderBy(orderBy, orderByType);
            }

            return GetAll<TCustomEntity>(localStorageRequest);
        }

        public LocalStorageCollectionResponse<TLocalEntity, TCustomEntity> GetAll<TCustomEntity>(LocalStorageRequest<TLocalEntity> localStorageRequest)
            where TCustomEntity : class
        {
            localStorageRequest.Filter = GetFilterRequest<TCustomEntity>(localStorageRequest.Filter);

            QueryCollectionResponse<TLocalEntity> serviceResult = _localStorageDataServiceBase.GetAll(localStorageRequest);

            if (serviceResult.Successful.Equals(false))
            {
                return new()
                {
                    Successful = false,
                    Message = serviceResult.Message
                };
            }

            // Flattens every row's payload array into one list. For example, one row saved in
            // single mode with three objects plus two rows saved in Multiple mode with one object
            // each gives five custom entities.
            List<TCustomEntity> customEntityCollection = new();

            foreach (TLocalEntity entity in serviceResult.EntityCollection)
            {
                // Rows with a null or empty payload are skipped, so CustomEntityCollection can
                // hold fewer items than LocalEntityCollection has rows.
                if (!entity.Payload.IsNullOrEmpty())
                {
                    // Uses the default Deserialize overload, unlike Get<TCustomEntity>, which asks
                    // for NewtonsoftJson explicitly.
                    ICollection<TCustomEntity> deserializedCollection = entity.Payload.Deserialize<ICollection<TCustomEntity>>();

                    customEntityCollection.AddRange(deserializedCollection);
                }
            }

            return new()
            {
                Successful = true,
                LocalEntityCollection = serviceResult.EntityCollection,
                CustomEntityCollection = customEntityCollection
            };
        }

        public QueryCollectionResponse<TLocalEntity> GetAll()
        {
            return GetAll(null, null, OrderByType.OrderBy);
        }

        public QueryCollectionResponse<TLocalEntity> GetAll(Expression<Func<TLocalEntity, bool>> filter = null, Expression<Func<TLocalEntity, object>> orderBy = null, OrderByType orderByType = OrderByType.OrderBy)
        {
            LocalStorageRequest<TLocalEntity> localStorageRequest = new()
            {
                Filter = filter
            };

            if (orderBy != null)
            {
                localStorageRequest.AddOrderBy(orderBy, orderByType);
            }

            return GetAll(localStorageRequest);
        }

        /// <summary>
        /// Copies only EntityCollection from the data service result into a fresh response.
        /// </summary>
        public QueryCollectionResponse<TLocalEntity> GetAll(LocalStorageRequest<TLocalEntity> localStorageRequest)
        {
            QueryCollectionResponse<TLocalEntity> serviceResult = _localStorageDataServiceBase.GetAll(localStorageRequest);

            if (serviceResult.Successful.Equals(false))
            {
                return new()
                {
                    Successful = false,
                    Message = serviceResult.Message
                };
            }

            return new()
            {
                Successful = true,
                EntityCollection = serviceResult.EntityCollection
            };
        }

        #endregion //Get

        #region Save Changes

        /// <summary>
        /// Maps the request to a row first, then runs the data service method chosen by the
        /// request's action. On success it returns the row built here, not serviceResult.Entity.
        /// </summary>
        public LocalStorageResponse<TLocalEntity, TCustomEntity> SaveChanges<TCustomEntity>(LocalStorageSaveChangesRequest<TCustomEntity> localStorageSaveChangesRequest)
            where TCustomEntity : class
        {
            TLocalEntity localEntity = MapToLocalEntity(localStorageSaveChangesRequest);

            QueryResponse<TLocalEntity> serviceResult = _persistableActions[localStorageSaveChangesRequest.LocalStoragePersistableAction]
                .Invoke(localEntity);

            if (serviceResult.Successful.Equals(false))
            {
                return new()
                {
                    Successful = false,
                    Message = serviceResult.Message
                };
            }

            return new()
            {
                Successful = true,
                LocalEntity = localEntity,
                CustomEntity = localStorageSaveChangesRequest.CustomEntity
            };
        }

        /// <summary>
        /// Mapping depends on LocalStorageMode and may give one row or one row per item. The whole
        /// collection then goes to a single collection call on the data service.
        /// </summary>
        public LocalStorageCollectionResponse<TLocalEntity, TCustomEntity> SaveChanges<TCustomEntity>(LocalStorageSaveChangesCollectionRequest<TCustomEntity> localStorageSaveChangesCollectionRequest)
            where TCustomEntity : class
        {
            ICollection<TLocalEntity> localEntityCollection = MapToLocalEntity(localStorageSaveChangesCollectionRequest);

            QueryCollectionResponse<TLocalEntity> serviceResult = _persistableCollectionActions[localStorageSaveChangesCollectionRequest.LocalStoragePersistableAction]
                .Invoke(localEntityCollection);

            if (serviceResult.Successful.Equals(false))
            {
                return new()
                {
                    Successful = false,
                    Message = serviceResult.Message
                };
            }

            return new()
            {
                Successful = true,
                LocalEntityCollection = localEntityCollection,
                CustomEntityCollection = localStorageSaveChangesCollectionRequest.CustomEntityCollection
            };
        }

        /// <summary>
        /// LocalEntityId is never set here, so the row's Id is whatever the request gives by
        /// default. Status defaults to Pending.
        /// </summary>
        public LocalStorageResponse<TLocalEntity, TCustomEntity> Add<TCustomEntity>(TCustomEntity customEntity, LocalStorageStatusEnum localStorageStatus = LocalStorageStatusEnum.Pending, string statusMessage = null, LocalEntityExtendedProperties extendedProperties = null)
            where TCustomEntity : class
        {
            LocalStorageSaveChangesRequest<TCustomEntity> localStorageSaveChangesRequest = new()
            {
                CustomEntity = customEntity,
                LocalStoragePersistableAction = LocalStoragePersistableActionEnum.Add,
                LocalStorageStatus = localStorageStatus,
                StatusMessage = statusMessage,
                ExtendedProperties = extendedProperties
            };

            return SaveChanges(localStorageSaveChangesRequest);
        }

        /// <summary>
        /// In Multiple mode each object gets its own row; in any other mode the whole collection
        /// goes into one row's payload.
        /// </summary>
        public LocalStorageCollectionResponse<TLocalEntity, TCustomEntity> Add<TCustomEntity>(ICollection<TCustomEntity> customEntityCollection, LocalStorageModeEnum localStorageMode, LocalStorageStatusEnum localStorageStatus = LocalStorageStatusEnum.Pending, string statusMessage = null,  LocalEntityExtendedProperties extendedProperties = null)
            where TCustomEntity : class
        {
            LocalStorageSaveChangesCollectionRequest<TCustomEntity> localStorageSaveChangesCollectionRequest = new()
            {
                CustomEntityCollection = customEntityCollection,
                LocalStoragePersistableAction = LocalStoragePersistableActionEnum.Add,
                LocalStorageStatus = localStorageStatus,
                StatusMessage = statusMessage,
                ExtendedProperties = extendedProperties,
                LocalStorageMode = localStorageMode
            };

            return SaveChanges(localStorageSaveChangesCollectionRequest);
        }

        /// <summary>
        /// Builds a complete replacement row: its payload, status and extended properties all come
        /// from these arguments, and nothing is merged from the stored row.
        /// </summary>
        public LocalStorageResponse<TLocalEntity, TCustomEntity> Update<TCustomEntity>(Guid localEntityId, TCustomEntity customEntity, LocalStorageStatusEnum localStorageStatus, string statusMessage = null, LocalEntityExtendedProperties extendedProperties = null)
            where TCustomEntity : class
        {
            LocalStorageSaveChangesRequest<TCustomEntity> localStorageSaveChangesRequest = new()
            {
                LocalEntityId = localEntityId,
                CustomEntity = customEntity,
                LocalStoragePersistableAction = LocalStoragePersistableActionEnum.Update,
                LocalStorageStatus = localStorageStatus,
                StatusMessage = statusMessage,
                ExtendedProperties = extendedProperties
            };

            return SaveChanges(localStorageSaveChangesRequest);
        }

        #endregion //Save Changes

        #region Delete

        public QueryResponse<TLocalEntity> Delete(Guid localEntityId)
        {
            // Only Id is set on this row; all other fields keep their defaults.
            TLocalEntity localEntity = new()
            {
                Id = localEntityId
            };

            return _localStorageDataServiceBase.Delete(localEntity);
        }

        public QueryResponse<TLocalEntity> DeleteAll()
        {
            return _localStorageDataServiceBase.DeleteAll();
        }

        public QueryResponse<TLocalEntity> DeleteAll<TCustomEntity>()
            where TCustomEntity : class
        {
            // Removes rows by the short type name, the same value MapToLocalEntity writes to
            // EntityName.
            return _localStorageDataServiceBase.DeleteAll(typeof(TCustomEntity).Name);
        }

        #endregion //Delete

        #region Common

        #region GetFilterRequest

        /// <summary>
        /// Every typed query passes through here, so it always filters on EntityName equal to
        /// TCustomEntity's short Name. Types with the same short name in different namespaces
        /// therefore share rows.
        /// </summary>
        private Expression<Func<TLocalEntity, bool>> GetFilterRequest<TCustomEntity>(Expression<Func<TLocalEntity, bool>> customFilter)
            where TCustomEntity : class
        {
            Expression<Func<TLocalEntity, bool>> filterCustomEntity = f => f.EntityName.Equals(typeof(TCustomEntity).Name);

            if (customFilter != null)
            {
                // The caller's condition comes first and the entity-name condition is joined to it
                // with And.
                filterCustomEntity = customFilter.Combine(filterCustomEntity, ExpressionFilterOperator.And);
            }

            return filterCustomEntity;
        }

        #endregion //GetFilterRequest

        #region MapToLocalEntity

        private TLocalEntity MapToLocalEntity<TCustomEntity>(LocalStorageSaveChangesRequest<TCustomEntity> localStorageSaveChangesRequest)
            where TCustomEntity : class
        {
            // The single object is wrapped in a one-element list so its payload is a JSON array,
            // which is the shape Get<TCustomEntity> deserializes.
            List<TCustomEntity> customEntityCollectionSingle = new()
            {
                localStorageSaveChangesRequest.CustomEntity
            };

            return MapToLocalEntity(localStorageSaveChangesRequest, customEntityCollectionSingle);
        }

        private ICollection<TLocalEntity> MapToLocalEntity<TCustomEntity>(LocalStorageSaveChangesCollectionRequest<TCustomEntity> localStorageSaveChangesCollectionRequest)
           where TCustomEntity : class
        {
            // With three objects, Multiple mode gives three rows, each with a one-element payload
            // and the same Id, status and extended properties from the request. Any other mode
            // gives one row whose payload holds all three.
            if (localStorageSaveChangesCollectionRequest.LocalStorageMode.Equals(LocalStorageModeEnum.Multiple))
            {
                List<TLocalEntity> localEntityCollection = new();

                foreach (TCustomEntity customEntity in localStorageSaveChangesCollectionRequest.CustomEntityCollection)
                {
                    List<TCustomEntity> customEntityCollectionSingle = new()
                    {
                        customEntity
                    };

                    TLocalEntity localEntity = MapToLocalEntity(localStorageSaveChangesCollectionRequest, customEntityCollectionSingle);

                    localEntityCollection.Add(localEntity);
                }

                return localEntityCollection;
            }
            else
            {
                TLocalEntity localEntity = MapToLocalEntity(localStorageSaveChangesCollectionRequest, localStorageSaveChangesCollectionRequest.CustomEntityCollection);

                return new List<TLocalEntity>
                {
                    localEntity
                };
            }
        }

        private TLocalEntity MapToLocalEntity<TCustomEntity>(LocalStorageSaveChangesRequestBase localStorageSaveChangesRequestBase, ICollection<TCustomEntity> customEntityCollection)
            where TCustomEntity : class
        {
            // The stored status is the enum's code string from EnumHelper, not its numeric value.
            string localEntityStatus = EnumHelper.GetCode(localStorageSaveChangesRequestBase.LocalStorageStatus);

            // With null ExtendedProperties, PayloadKey, FieldsToSearch and Extra1 to Extra3 are
            // null and IsCacheEnable is false. A null collection leaves Payload null.
            TLocalEntity localEntity = new()
            {
                Id = localStorageSaveChangesRequestBase.LocalEntityId,
                EntityName = typeof(TCustomEntity).Name,
                PayloadKey = localStorageSaveChangesRequestBase.ExtendedProperties?.PayloadKey,
                IsCacheEnable = localStorageSaveChangesRequestBase.ExtendedProperties != null && localStorageSaveChangesRequestBase.ExtendedProperties.IsCacheEnable,
                FieldsToSearch = localStorageSaveChangesRequestBase.ExtendedProperties?.FieldsToSearch,
                Status = localEntityStatus,
                StatusMessage = localStorageSaveChangesRequestBase.StatusMessage,
                Extra1 = localStorageSaveChangesRequestBase.ExtendedProperties?.Extra1,
                Extra2 = localStorageSaveChangesRequestBase.ExtendedProperties?.Extra2,
                Extra3 = localStorageSaveChangesRequestBase.ExtendedProperties?.Extra3,
                Payload = customEntityCollection?.ToJSON()
            };

            return localEntity;
        }

        #endregion //MapToLocalEntity

        #endregion //Common

        #endregion
    }
}
