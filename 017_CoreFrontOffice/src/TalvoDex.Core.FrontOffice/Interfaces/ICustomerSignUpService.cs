/*
 * Sign-up contract that is async throughout and wraps each result in Response<T>. It covers
 * account activation information, street types, B2C customer and address sign-up, password and
 * user-account reminders, and customer validation. The three catalog calls for Ciiu codes, fiscal
 * responsibilities and tributes take no request at all, unlike the other members, which each take
 * a dedicated request type.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Proxy.Interfaces;
using System.Threading.Tasks;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared;

namespace TalvoDex.Core.FrontOffice.Interfaces;

public interface ICustomerSignUpService
{
    Task<Response<ActivateAccountResponseDTO>> GetInformationForActivateUserAsync(ActivateAccountRequestDTO queryRequest);
    Task<Response<SignUpAddressComponentResponseDTO>> GetStreetTypesAsync(SignUpSelectionItemsRequestDTO queryRequest);
    Task<Response<SignUpAddressB2CResponseDTO>> SignUpAddressB2CAsync(SignUpAddressB2CRequestDTO queryPersistableRequest);
    Task<Response<SignUpB2CResponseDTO>> SignUpB2CAsync(SignUpB2CRequestDTO queryPersistableRequest);
    Task<Response<RememberPasswordResponseDTO>> SendPasswordAsync(RememberPasswordRequestDTO rememberPasswordRequest);
    Task<Response<RememberUserAccountResponseDTO>> SendUserAsync(RememberUserAccountRequestDTO rememberUserAccountRequest);
    Task<Response<CustomerSignUpValidationResponseDTO>> ValidateCustomerAsync(CustomerSignUpValidationRequestDTO customerSignUpValidationRequest);
    Task<Response<CiiuCodeResponseDTO>> GetAllCiiuCodeAsync();
    Task<Response<FiscalResponsabilityResponseDTO>> GetAllFiscalResponsabilityAsync();
    Task<Response<TributeResponseDTO>> GetAllTributeAsync();
}
