/*
 * Runs the typed local-storage service over LocalSynchronizationData rows, using the injected
 * synchronization data service, and is registered for dependency injection as
 * ILocalSynchronizationStorageService.
 */
using Evmeria.Mobile.Core.Interfaces;
using Evmeria.Core.Shared.Attributes;
using Evmeria.Mobile.Core.Entity.Models;

namespace Evmeria.Mobile.Core.Services
{
    [RegisterDependency(typeof(ILocalSynchronizationStorageService))]
    public class LocalSynchronizationStorageService : LocalStorageServiceBase<LocalSynchronizationData>, ILocalSynchronizationStorageService
    {
        public LocalSynchronizationStorageService(ILocalSynchronizationStorageDataService localSynchronizationStorageDataService) : base(localSynchronizationStorageDataService)
        {
        }
    }
}
