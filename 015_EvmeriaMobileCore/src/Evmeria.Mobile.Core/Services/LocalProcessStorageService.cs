/*
 * Storage service for LocalProcessData, registered as ILocalProcessStorageService; it only hands
 * the injected process data service to the base class.
 */
using Evmeria.Core.Shared.Attributes;
using Evmeria.Mobile.Core.Entity.Models;
using Evmeria.Mobile.Core.Interfaces;

namespace Evmeria.Mobile.Core.Services
{
    [RegisterDependency(typeof(ILocalProcessStorageService))]
    public class LocalProcessStorageService : LocalStorageServiceBase<LocalProcessData>, ILocalProcessStorageService
    {
        public LocalProcessStorageService(ILocalProcessStorageDataService localProcessStorageDataService) : base(localProcessStorageDataService)
        {
        }
    }
}
