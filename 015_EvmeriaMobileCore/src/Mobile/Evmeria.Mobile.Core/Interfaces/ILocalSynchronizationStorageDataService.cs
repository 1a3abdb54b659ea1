/*
 * Local storage data service for synchronization data; it adds nothing to its base.
 */
using Evmeria.Mobile.Core.Entity.Models;

namespace Evmeria.Mobile.Core.Interfaces;

public interface ILocalSynchronizationStorageDataService : ILocalStorageDataServiceBase<LocalSynchronizationData>
{
}
