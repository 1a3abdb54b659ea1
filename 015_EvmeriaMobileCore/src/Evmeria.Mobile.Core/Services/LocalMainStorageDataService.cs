/*
 * Binds the shared local-storage data base class to LocalMainData and registers it as
 * ILocalMainStorageDataService.
 */
using Evmeria.Core.Shared.Attributes;
using Evmeria.Mobile.Core.Entity.Models;
using Evmeria.Mobile.Core.Interfaces;

namespace Evmeria.Mobile.Core.Services
{
    [RegisterDependency(typeof(ILocalMainStorageDataService))]
    public class LocalMainStorageDataService : LocalStorageDataServiceBase<LocalMainData>, ILocalMainStorageDataService
    {
    }
}
