/*
 * Customer address manager contract in which each operation comes as a synchronous method and a
 * Task-returning twin with identical request and response types. Address deletion goes through
 * CustomerFactoryRequestDTO and addresses by customer through GetAddressRequestDTO. The active and
 * unlocked listings share CustomerAddressManagerRequestDTO and the same collection response type.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Proxy.Interfaces;
using System.Threading.Tasks;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared;

namespace TalvoDex.Core.FrontOffice.Interfaces;

public interface ICustomerAddressManagerService
{
    Response<CustomerFactoryResponseDTO> DeleteAddress(CustomerFactoryRequestDTO queryRequest);
    Task<Response<CustomerFactoryResponseDTO>> DeleteAddressAsync(CustomerFactoryRequestDTO queryRequest);
    Response<GetAddressCollectionResponseDTO> GetAddressesByCustomerId(GetAddressRequestDTO queryRequest);
    Task<Response<GetAddressCollectionResponseDTO>> GetAddressesByCustomerIdAsync(GetAddressRequestDTO queryRequest);
    Response<CustomerAddressCollectionResponseDTO> GetAllActives(CustomerAddressManagerRequestDTO queryRequest);
    Task<Response<CustomerAddressCollectionResponseDTO>> GetAllActivesAsync(CustomerAddressManagerRequestDTO queryRequest);
    Response<CustomerAddressCollectionResponseDTO> GetAllUnlocked(CustomerAddressManagerRequestDTO queryRequest);
    Task<Response<CustomerAddressCollectionResponseDTO>> GetAllUnlockedAsync(CustomerAddressManagerRequestDTO queryRequest);
}
