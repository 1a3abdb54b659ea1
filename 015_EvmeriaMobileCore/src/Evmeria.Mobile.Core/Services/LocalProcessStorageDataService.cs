/*
 * Binds the shared local-storage data base class to LocalProcessData and registers it as
 * ILocalProcessStorageDataService.
 */
using Evmeria.Core.Shared.Attributes;
using Evmeria.Mobile.Core.Entity.Models;
using Evmeria.Mobile.Core.Interfaces;

namespace Evmeria.Mobile.Core.Services
{
    [RegisterDependency(typeof(ILocalProcessStorageDataService))]
    public class LocalProcessStorageDataService : LocalStorageDataServiceBase<LocalProcessData>, ILocalProcessStorageDataService
    {
    }
}
