/*
 * Customer active-information contract with two async reads that both return
 * CustomerActiveInformationResponseDTO, one from a seller-related request and one from a full-info
 * request. It also has an async update of contact means that returns its own save result.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Logger;
using Evmeria.Core.Proxy.Interfaces;
using System.Threading.Tasks;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared;

namespace TalvoDex.Core.FrontOffice.Interfaces;

public interface ICustomerActiveInformationService
{
    Task<Response<CustomerActiveInformationResponseDTO>> GetAllSellerRelatedAsync(CustomerInformationSellerRelatedRequestDTO queryRequest);
    Task<Response<CustomerActiveInformationResponseDTO>> GetFullInfoAsync(CustomerActiveInformationRequestDTO queryRequest);
    Task<Response<CustomerActiveInformationContactMeansSaveChangesResponseDTO>> UpdateContactMeansAsync(CustomerActiveInformationContactMeansSaveChangesRequestDTO queryPersistableRequest);
}
