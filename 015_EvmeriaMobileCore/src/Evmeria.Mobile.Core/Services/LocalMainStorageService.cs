/*
 * Storage service for LocalMainData, registered as ILocalMainStorageService; it only hands the
 * injected main data service to the base class.
 */
using Evmeria.Core.Shared.Attributes;
using Evmeria.Mobile.Core.Entity.Models;
using Evmeria.Mobile.Core.Interfaces;

namespace Evmeria.Mobile.Core.Services
{
    [RegisterDependency(typeof(ILocalMainStorageService))]
    public class LocalMainStorageService : LocalStorageServiceBase<LocalMainData>, ILocalMainStorageService
    {
        public LocalMainStorageService(ILocalMainStorageDataService localMainStorageDataService) : base(localMainStorageDataService)
        {
        }
    }
}
