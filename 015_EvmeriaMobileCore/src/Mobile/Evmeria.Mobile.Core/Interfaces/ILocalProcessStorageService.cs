/*
 * Local storage service for process data; it adds nothing to its base.
 */
using Evmeria.Mobile.Core.Entity.Models;

namespace Evmeria.Mobile.Core.Interfaces;

public interface ILocalProcessStorageService : ILocalStorageServiceBase<LocalProcessData>
{
}
