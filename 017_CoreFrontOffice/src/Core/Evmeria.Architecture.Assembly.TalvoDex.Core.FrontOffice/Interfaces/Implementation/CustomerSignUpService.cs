/*
 * Backs the customer sign-up flow: account activation lookup, street-type and address sign-up, B2C
 * sign-up, credential reminders, validation and three reference lists. Each method wraps its
 * argument, if any, in an API request under an operation name, awaits the injected proxy and
 * returns the Response unchanged. The operation names come from five groups: CustomerSignUp,
 * Settings, CustomerSignUpAddress, Notification and CustomerManaged. The class holds no state
 * between calls, so the order of the sign-up steps is left entirely to the caller.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Shared.Attributes;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared;
using System.Threading.Tasks;

namespace TalvoDex.Core.FrontOffice
{
    /// <summary>
    /// CustomerSignUp: aggregate Service
    /// </summary>
    [RegisterDependency]
    public class CustomerSignUpService : ICustomerSignUpService
    {
        /// <summary>
        /// The single dependency used by every method. It is set in the constructor and nowhere
        /// else.
        /// </summary>
        private readonly IOperationProxy _operationProxy;

        /// <summary>
        /// Constructor default
        /// </summary>
        public CustomerSignUpService(IOperationProxy operationProxy)
        {
            _operationProxy = operationProxy;
        }

        /// <summary>
        /// Get information for activate user async
        /// </summary>
        /// <param name="queryRequest">The ActivateAccountRequestDTO</param>
        /// <returns>The Response</returns>
        public async Task<Response<ActivateAccountResponseDTO>> GetInformationForActivateUserAsync(ActivateAccountRequestDTO queryRequest)
        {
            var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerSignUp.GetInformationForActivateUser, queryRequest);
            var response = await _operationProxy.ExecuteOperationAsync<ActivateAccountResponseDTO>(request);
            return response;
        }

        /// <summary>
        /// Get street types async
        /// </summary>
        /// <param name="queryRequest">The SignUpSelectionItemsRequestDTO</param>
        /// <returns>The Response</returns>
        public async Task<Response<SignUpAddressComponentResponseDTO>> GetStreetTypesAsync(SignUpSelectionItemsRequestDTO queryRequest)
        {
            // Street types are read from the Settings group even though this service handles
            // sign-up. The SignUpSelectionItemsRequestDTO is forwarded unchanged.
            var request = ApiHelper.GetNewApiRequest(OperationNames.Settings.GetStreetTypes, queryRequest);
            var response = await _operationProxy.ExecuteOperationAsync<SignUpAddressComponentResponseDTO>(request);
            return response;
        }

        /// <summary>
        /// Sing up address B2C async
        /// </summary>
        /// <param name="queryPersistableRequest">The SignUpAddressB2CRequestDTO</param>
        /// <returns>The Response</returns>
        public async Task<Response<SignUpAddressB2CResponseDTO>> SignUpAddressB2CAsync(SignUpAddressB2CRequestDTO queryPersistableRequest)
        {
            // The address sign-up goes to the CustomerSignUpAddress group, which differs from the
            // group SignUpB2CAsync uses below. Neither method requires the other to run first.
            var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerSignUpAddress.SignUpAddressB2C, queryPersistableRequest);
            var response = await _operationProxy.ExecuteOperationAsync<SignUpAddressB2CResponseDTO>(request);
            return response;
        }

        /// <summary>
        /// Sing up B2C async
        /// </summary>
        /// <param name="queryPersistableRequest">The SignUpB2CRequestDTO</param>
        /// <returns>The Response</returns>
        public async Task<Response<SignUpB2CResponseDTO>> SignUpB2CAsync(SignUpB2CRequestDTO queryPersistableRequest)
        {
            var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerSignUp.SignUpB2C, queryPersistableRequest);
            var response = await _operationProxy.ExecuteOperationAsync<SignUpB2CResponseDTO>(request);
            return response;
        }

        /// <summary>
        /// Send password async
        /// </summary>
        /// <param name="rememberPasswordRequest">The RememberPasswordRequestDTO</param>
        /// <returns>The Response</returns>
        public async Task<Response<RememberPasswordResponseDTO>> SendPasswordAsync(RememberPasswordRequestDTO rememberPasswordRequest)
        {
            // SendPasswordAsync and SendUserAsync both go to the Notification group and return
            // their Response unchanged. The caller has to read from that response whether the
            // notification succeeded.
            var request = ApiHelper.GetNewApiRequest(OperationNames.Notification.SendPassword, rememberPasswordRequest);
            var response = await _operationProxy.ExecuteOperationAsync<RememberPasswordResponseDTO>(request);
            return response;
        }

        /// <summary>
        /// Send user async
        /// </summary>
        /// <param name="rememberUserAccountRequest">The RememberUserAccountRequestDTO</param>
        /// <returns>The Response</returns>
        public async Task<Response<RememberUserAccountResponseDTO>> SendUserAsync(RememberUserAccountRequestDTO rememberUserAccountRequest)
        {
            var request = ApiHelper.GetNewApiRequest(OperationNames.Notification.SendUser, rememberUserAccountRequest);
            var response = await _operationProxy.ExecuteOperationAsync<RememberUserAccountResponseDTO>(request);
            return response;
        }

        /// <summary>
        /// Validate customer async
        /// </summary>
        /// <param name="customerSignUpValidationRequest">The CustomerSignUpValidationRequestDTO</param>
        /// <returns>The Response</returns>
        public async Task<Response<CustomerSignUpValidationResponseDTO>> ValidateCustomerAsync(CustomerSignUpValidationRequestDTO customerSignUpValidationRequest)
        {
            // The validation operation belongs to the CustomerManaged group, and its result is
            // returned as is. Nothing in this class stops SignUpB2CAsync from being called after a
            // failed validation.
            var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerManaged.CustomerSignUpValidation, customerSignUpValidationRequest);
            var response = await _operationProxy.ExecuteOperationAsync<CustomerSignUpValidationResponseDTO>(request);
            return response;
        }

        /// <summary>
        /// Get all CiiuCodes async
        /// </summary>
        /// <returns>The Response</returns>
        public async Task<Response<CiiuCodeResponseDTO>> GetAllCiiuCodeAsync()
        {
            // This lookup and the two below take no argument, so each request holds only the
            // operation name. Each returns a single response DTO wrapped in a Response, not a bare
            // list.
            var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerManaged.GetAllCiiuCode);
            var response = await _operationProxy.ExecuteOperationAsync<CiiuCodeResponseDTO>(request);
            return response;
        }

        /// <summary>
        /// Get all FiscalResponsability async
        /// </summary>
        /// <returns>The Response</returns>
        public async Task<Response<FiscalResponsabilityResponseDTO>> GetAllFiscalResponsabilityAsync()
        {
            var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerManaged.GetAllFiscalResponsability);
            var response = await _operationProxy.ExecuteOperationAsync<FiscalResponsabilityResponseDTO>(request);
            return response;
        }

        /// <summary>
        /// Get all Tribute async
        /// </summary>
        /// <returns>The Response</returns>
        public async Task<Response<TributeResponseDTO>> GetAllTributeAsync()
        {
            var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerManaged.GetAllTribute);
            var response = await _operationProxy.ExecuteOperationAsync<TributeResponseDTO>(request);
            return response;
        }
    }
}
