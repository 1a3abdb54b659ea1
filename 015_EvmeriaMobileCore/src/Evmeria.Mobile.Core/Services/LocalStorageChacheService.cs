/*
 * Keeps an in-memory cache that maps string keys to any object, using one Container created per
 * service instance. Set overwrites whatever a key held before. Get returns the entry cast to the
 * requested type with an empty message, or a null entity with a message naming the missing key.
 */
using Evmeria.Core.Shared;
using Evmeria.Core.Shared.Attributes;
using Evmeria.Mobile.Core.Interfaces;
using System;

namespace Evmeria.Mobile.Core.Services
{
    [RegisterDependency]
    internal class LocalStorageChacheService : ILocalStorageChacheService
    {
        private readonly Container localStorageChacheContainer;

        private const string NOT_FOUND_ENTITY_MESSAGE = "The entity with the key {0} was not found in the cache container.";

        public LocalStorageChacheService()
        {
            localStorageChacheContainer = new Container();
        }

        public (TEntity entity, string message) Get<TEntity>(string key) where TEntity : class
        {
            if (localStorageChacheContainer.TryGetValue(key, out object objEntity).Equals(false))
            {
                // For key "a", the message reads "The entity with the key a was not found in the
                // cache container."
                return (default, string.Format(NOT_FOUND_ENTITY_MESSAGE, key));
            }

            // The direct cast throws InvalidCastException when the stored object is not a TEntity;
            // a stored null comes back as a null entity with an empty message.
            return ((TEntity)objEntity, string.Empty);
        }

        public void Set(string key, object entity)
        {
            localStorageChacheContainer[key] = entity;
        }
    }
}
