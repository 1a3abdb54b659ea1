/*
 * Data service for LocalSynchronizationData rows; all its behavior comes from
 * LocalStorageDataServiceBase, and it is registered as ILocalSynchronizationStorageDataService.
 */
using Evmeria.Mobile.Core.Enums;
using Evmeria.Mobile.Core.Entity.Models;
using Evmeria.Mobile.Core.Interfaces;
using Evmeria.Core.Shared.Attributes;

namespace Evmeria.Mobile.Core.Services
{
    [RegisterDependency(typeof(ILocalSynchronizationStorageDataService))]
    public class LocalSynchronizationStorageDataService : LocalStorageDataServiceBase<LocalSynchronizationData>, ILocalSynchronizationStorageDataService
    {
    }
}
