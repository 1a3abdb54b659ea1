/*
 * Internal key-based cache: Set stores any object, and Get returns a typed entity paired with a
 * message.
 */
using Evmeria.Mobile.Core.Entity.Models;

namespace Evmeria.Mobile.Core.Interfaces;

internal interface ILocalStorageChacheService
{
    #region definitions

    #endregion

    #region methods

    (TEntity entity, string message) Get<TEntity>(string key) where TEntity : class;

    void Set(string key, object entity);

    #endregion
}
