/*
 * Async customer address contract covering contact information lookup, listing addresses by a bare
 * customer Guid, and managing or deleting an address. Managing and deleting use the same
 * CustomerAddressRequestDTO.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Proxy.Interfaces;
using System.Threading.Tasks;
using System;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared;

namespace TalvoDex.Core.FrontOffice.Interfaces;

public interface ICustomerAddressService
{
    Task<Response<CustomerContactInformationCollectionResponseDTO>> GetCustomerContactInformationAsync(CustomerContactInformationRequestDTO queryRequest);
    Task<Response<CustomerAddressColletionDTO>> GetAddressesByCustomerIdAsync(Guid Id);
    Task<Response<CustomerAddressResponseDTO>> ManageAddressAsync(CustomerAddressRequestDTO customerAddressRequest);
    /// <summary>
    /// Returns a Task like its siblings, although its name has no Async suffix, so callers must
    /// await it the same way.
    /// </summary>
    Task<Response<UpdateCustInformationResponseDTO>> UpdateInformation(UpdateCustInformationRequestDTO updateCustInformationRequest);
    Task<Response<DeleteCustomerAddressResponseDTO>> DeleteAddressAsync(CustomerAddressRequestDTO customerAddressRequest);
}
