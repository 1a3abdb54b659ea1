/*
 * Generic create, read, update and delete operations over a local Entity Framework Core store for
 * any entity type derived from LocalEntityBase. Each public method opens its own
 * LocalStorageContext, runs one query or one SaveChanges, and wraps the outcome in a QueryResponse
 * or QueryCollectionResponse. Exceptions are not rethrown: they are reported to App Center
 * Crashes, tagged with the concrete class and method name, and returned as an unsuccessful
 * response carrying the full exception message. Add and Update first pass entities through
 * SetRecordDates, which may call Get to recover a stored creation time. Apart from ClassName, no
 * state is kept between calls, so returned entities are never tracked by a live context.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Extensions;
using Evmeria.Core.Shared.Enums;
using Evmeria.Mobile.Core.Context;
using Evmeria.Mobile.Core.Entity;
using Evmeria.Mobile.Core.Entity.Models;
using Evmeria.Mobile.Core.Interfaces;
using Microsoft.AppCenter.Crashes;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System;

namespace Evmeria.Mobile.Core.Services
{
    /// <summary>
    /// Subclasses fix TLocalEntity, and the same methods then serve that entity's set in the local
    /// store.
    /// </summary>
    public abstract class LocalStorageDataServiceBase<TLocalEntity> : ILocalStorageDataServiceBase<TLocalEntity> where TLocalEntity : LocalEntityBase
    {
        #region CTOR

        public LocalStorageDataServiceBase()
        {
            // GetType() resolves to the concrete subclass, so crash reports name the derived
            // service rather than this base class.
            ClassName = GetType().Name;
        }

        #endregion

        #region Protected Properties

        protected string ClassName { get; }

        #endregion

        #region Public Methods

        public QueryResponse<TLocalEntity> Get(LocalStorageRequest<TLocalEntity> localStorageRequest)
        {
            try
            {
                // The context is created per call and disposed when the method returns, so nothing
                // loaded here stays attached after the call.
                using var securityContext = new LocalStorageContext();

                // AsNoTracking returns detached entities; a later Update or Delete attaches them
                // to a fresh context instead of reusing this one.
                IQueryable<TLocalEntity> query = securityContext.Set<TLocalEntity>().AsNoTracking();

                // With no filter and no ordering, the first row of the whole set is returned, and
                // which row that is is not defined.
                if (localStorageRequest.Filter is not null)
                    query = query.Where(localStorageRequest.Filter);

                // An empty match yields null, and the response is still Successful, so callers
                // must check Entity as well as Successful.
                var entity = query.FirstOrDefault();

                return new QueryResponse<TLocalEntity>()
                {
                    Successful = true,
                    Entity = entity,
                };
            }
            catch (Exception ex)
            {
                // The dictionary has one entry: the key is the subclass name and the value is the
                // failing method.
                Crashes.TrackError(ex, new Dictionary<string, string>() { { ClassName, nameof(Get) } });

                return new QueryResponse<TLocalEntity>()
                {
                    Successful = false,
                    Message = ex.GetFullExceptionMessage(),
                };
            }
        }

        public QueryCollectionResponse<TLocalEntity> GetAll(LocalStorageRequest<TLocalEntity> localStorageRequest)
        {
            try
            {
                using var securityContext = new LocalStorageContext();

                IQueryable<TLocalEntity> query = securityContext.Set<TLocalEntity>().AsNoTracking();

                if (localStorageRequest.Filter is not null)
                    query = query.Where(localStorageRequest.Filter);

                // The first OrderBy item starts the ordering and each later item refines it. For
                // example, [Name Ascending, CreatedAt Descending] becomes
                // OrderBy(Name).ThenByDescending(CreatedAt). Any OrderByType other than Ascending
                // sorts descending.
                if (localStorageRequest.OrderBy is not null)
                    for (int i = 0; i < localStorageRequest.OrderBy.Count; i++)
                    {
                        var item = localStorageRequest.OrderBy[i];

                        if (i == 0)
                        {
                            query = item.OrderByType.Equals(OrderByType.Ascending)
                                ? query.OrderBy(item.OrderBy)
                                : query.OrderByDescending(item.OrderBy);
                        }
                        else
                        {
                            // The cast holds because index 0 has already applied OrderBy or
                            // OrderByDescending to the query.
                            query = item.OrderByType.Equals(OrderByType.Ascending)
                                ? ((IOrderedQueryable<TLocalEntity>)query).ThenBy(item.OrderBy)
                                : ((IOrderedQueryable<TLocalEntity>)query).ThenByDescending(item.OrderBy);
                        }
                    }

                // Skip runs after ordering and before Take, so Skip 20 and Take 10 yield rows 21
                // to 30 of the ordered result.
                if (localStorageRequest.Skip.HasValue)
                    query = query.Skip(localStorageRequest.Skip.Value);

                if (localStorageRequest.Take.HasValue)
                    query = query.Take(localStorageRequest.Take.Value);

                // The query runs only here, inside the try, so translation or database errors
                // become an unsuccessful response.
                var entityCollection = query.ToList();

                return new QueryCollectionResponse<TLocalEntity>()
                {
                    Successful = true,
                    EntityCollection = entityCollection,
                };
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>() { { ClassName, nameof(GetAll) } });

                return new QueryCollectionResponse<TLocalEntity>()
                {
                    Successful = false,
                    Message = ex.GetFullExceptionMessage(),
                };
            }
        }

        public QueryResponse<TLocalEntity> Add(TLocalEntity localEntity)
        {
            try
            {
                using var securityContext = new LocalStorageContext();

                // Dates are stamped before the entity is attached. An entity arriving with a
                // non-empty Id goes down the existing-record branch of SetRecordDates, even here.
                SetRecordDates(localEntity);

                securityContext.Set<TLocalEntity>().Add(localEntity);

                securityContext.SaveChanges();

                // The instance passed in is returned, after SaveChanges has run on it.
                return new QueryResponse<TLocalEntity>()
                {
                    Successful = true,
                    Entity = localEntity,
                };
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>() { { ClassName, nameof(Add) } });

                return new QueryResponse<TLocalEntity>()
                {
                    Successful = false,
                    Message = ex.GetFullExceptionMessage(),
                };
            }
        }

        public QueryCollectionResponse<TLocalEntity> Add(ICollection<TLocalEntity> localEntityCollection)
        {
            try
            {
                using var securityContext = new LocalStorageContext();

                // Each entity is stamped separately, and any entity with an Id but no CreatedAt
                // causes its own Get call.
                foreach (var entity in localEntityCollection)
                    SetRecordDates(entity);

                securityContext.Set<TLocalEntity>().AddRange(localEntityCollection);

                // All entities in the collection are written by this single SaveChanges call. If
                // it throws, the response is unsuccessful and nothing is rethrown.
                securityContext.SaveChanges();

                return new QueryCollectionResponse<TLocalEntity>()
                {
                    Successful = true,
                    EntityCollection = localEntityCollection,
                };
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>() { { ClassName, nameof(Add) } });

                return new QueryCollectionResponse<TLocalEntity>()
                {
                    Successful = false,
                    Message = ex.GetFullExceptionMessage(),
                };
            }
        }

        public QueryResponse<TLocalEntity> Update(TLocalEntity localEntity)
        {
            try
            {
                using var securityContext = new LocalStorageContext();

                SetRecordDates(localEntity);

                // Update attaches the detached entity and marks it modified, so its current
                // values, including the stamped CreatedAt and ModifiedAt, are written.
                securityContext.Set<TLocalEntity>().Update(localEntity);

                securityContext.SaveChanges();

                return new QueryResponse<TLocalEntity>()
                {
                    Successful = true,
                    Entity = localEntity,
                };
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>() { { ClassName, nameof(Update) } });

                return new QueryResponse<TLocalEntity>()
                {
                    Successful = false,
                    Message = ex.GetFullExceptionMessage(),
                };
            }
        }

        public QueryCollectionResponse<TLocalEntity> Update(ICollection<TLocalEntity> localEntityCollection)
        {
            try
            {
                using var securityContext = new LocalStorageContext();

                foreach (var entity in localEntityCollection)
                    SetRecordDates(entity);

                securityContext.Set<TLocalEntity>().UpdateRange(localEntityCollection);

                securityContext.SaveChanges();

                return new QueryCollectionResponse<TLocalEntity>()
                {
                    Successful = true,
                    EntityCollection = localEntityCollection,
                };
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>() { { ClassName, nameof(Update) } });

                return new QueryCollectionResponse<TLocalEntity>()
                {
                    Successful = false,
                    Message = ex.GetFullExceptionMessage(),
                };
            }
        }

        public QueryResponse<TLocalEntity> Delete(TLocalEntity localEntity)
        {
            try
            {
                using var securityContext = new LocalStorageContext();

                // Remove attaches the detached instance and marks it deleted; the row is matched
                // by key during SaveChanges.
                securityContext.Set<TLocalEntity>().Remove(localEntity);

                securityContext.SaveChanges();

                // No entity is returned on success, so Entity is left unset.
                return new QueryResponse<TLocalEntity>()
                {
                    Successful = true
                };
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>() { { ClassName, nameof(Delete) } });

                return new QueryResponse<TLocalEntity>()
                {
                    Successful = false,
                    Message = ex.GetFullExceptionMessage(),
                };
            }
        }

        public QueryCollectionResponse<TLocalEntity> Delete(ICollection<TLocalEntity> localEntityCollection)
        {
            try
            {
                using var securityContext = new LocalStorageContext();

                // The whole collection is removed in one SaveChanges call, and the response
                // carries no collection.
                securityContext.Set<TLocalEntity>().RemoveRange(localEntityCollection);

                securityContext.SaveChanges();

                return new QueryCollectionResponse<TLocalEntity>()
                {
                    Successful = true
                };
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>() { { ClassName, nameof(Delete) } });

                return new QueryCollectionResponse<TLocalEntity>()
                {
                    Successful = false,
                    Message = ex.GetFullExceptionMessage(),
                };
            }
        }

        public QueryResponse<TLocalEntity> DeleteAll()
        {
            try
            {
                using var securityContext = new LocalStorageContext();

                // Every row of the set is loaded into memory first, and then each loaded row is
                // marked for removal.
                securityContext.Set<TLocalEntity>().RemoveRange(securityContext.Set<TLocalEntity>().ToList());

                securityContext.SaveChanges();

                return new QueryResponse<TLocalEntity>()
                {
                    Successful = true
                };
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>() { { ClassName, nameof(DeleteAll) } });

                return new QueryResponse<TLocalEntity>()
                {
                    Successful = false,
                    Message = ex.GetFullExceptionMessage(),
                };
            }
        }

        public QueryResponse<TLocalEntity> DeleteAll(string entityName)
        {
            try
            {
                using var securityContext = new LocalStorageContext();

                // Only rows whose EntityName equals the argument are loaded. With no match,
                // RemoveRange gets an empty list and the call still reports success.
                var entityCollection = securityContext
                    .Set<TLocalEntity>()
                    .Where(e => e.EntityName.Equals(entityName))
                    .ToList();

                securityContext.Set<TLocalEntity>().RemoveRange(entityCollection);

                securityContext.SaveChanges();

                return new QueryResponse<TLocalEntity>()
                {
                    Successful = true
                };
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>() { { ClassName, nameof(DeleteAll) } });

                return new QueryResponse<TLocalEntity>()
                {
                    Successful = false,
                    Message = ex.GetFullExceptionMessage(),
                };
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// This decides which timestamps to set from the Id and CreatedAt values the caller passed.
        /// It may query the store when an existing record's creation time is missing.
        /// </summary>
        private void SetRecordDates(TLocalEntity entity)
        {
            // DateTime.Now is local time, and one value is reused for both fields within a single
            // call.
            var date = DateTime.Now;

            // An empty Guid marks a record not yet stored, so only CreatedAt is set and ModifiedAt
            // keeps whatever the caller gave it.
            if (entity.Id.Equals(Guid.Empty))
            {
                entity.CreatedAt = date;
            }
            else
            {
                // An existing record that still carries its creation time only needs ModifiedAt
                // refreshed.
                if (entity.CreatedAt.HasValue)
                {
                    entity.ModifiedAt = date;
                }
                else
                {
                    // Get opens its own separate context. If the row is absent or Get fails,
                    // Entity is null and CreatedAt ends up null.
                    var response = Get(new LocalStorageRequest<TLocalEntity>()
                    {
                        Filter = e => e.Id.Equals(entity.Id)
                    });

                    // For example, an entity with a non-empty Id and CreatedAt null takes the
                    // stored row's CreatedAt, and ModifiedAt becomes now, so a later Update does
                    // not overwrite the creation time with null.
                    entity.CreatedAt = response?.Entity?.CreatedAt;
                    entity.ModifiedAt = date;
                }
            }
        }

        #endregion
    }
}
