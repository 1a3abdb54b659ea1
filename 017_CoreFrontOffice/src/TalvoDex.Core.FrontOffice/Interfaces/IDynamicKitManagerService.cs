/*
 * Single async validation of dynamic kits in the store cart; it takes a persistable request and
 * returns DynamicKitValidationResponseDTO in a Response wrapper.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Shared.Enums;
using System.Threading.Tasks;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared;

namespace TalvoDex.Core.FrontOffice.Interfaces;

public interface IDynamicKitManagerService
{
    Task<Response<DynamicKitValidationResponseDTO>> StoreCartDynamicKitValidationsAsync(DynamicKitValidationRequestDTO queryPersistableRequest);
}
