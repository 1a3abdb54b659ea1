/*
 * Exposes the agreement-code operations (single lookup, list lookup, saving changes and
 * validation) through the shared operation proxy. Every method takes the same two steps: it builds
 * an API request from an operation name and the caller's DTO, then executes it through the proxy
 * with the expected response type. Get, GetAll and SaveChanges each come as a blocking and an
 * awaitable pair that send identical requests, so each pair differs only in whether the proxy's
 * synchronous or asynchronous path runs.
 */
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Shared.Attributes;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Api;
using Evmeria.Core.Logger;
using System.Threading.Tasks;

namespace TalvoDex.Core.FrontOffice
{
    [RegisterDependency(typeof(IAgreementCodeService))]
    public class AgreementCodeService : IAgreementCodeService
    {
        /// <summary>
        /// The only collaborator, set once in the constructor, and every call in this class goes
        /// through it.
        /// </summary>
        private readonly IOperationProxy _operationProxy; 

        public AgreementCodeService(IOperationProxy operationProxy)
        {
            _operationProxy = operationProxy;
        }

        /// <summary>
        /// Blocking counterpart of GetAsync. Both use OperationNames.AgreementCode.Get and the same
        /// response type, so a change to one should be mirrored in the other.
        /// </summary>
        public Response<AgreementCodeResponseDTO> Get(AgreementCodeRequestDTO queryRequest)
        {
            var request = ApiHelper.GetNewApiRequest(OperationNames.AgreementCode.Get, queryRequest);
            return _operationProxy.ExecuteOperation<AgreementCodeResponseDTO>(request);
        }

        public async Task<Response<AgreementCodeResponseDTO>> GetAsync(AgreementCodeRequestDTO queryRequest)
        {
            var request = ApiHelper.GetNewApiRequest(OperationNames.AgreementCode.Get, queryRequest);
            return await _operationProxy.ExecuteOperationAsync<AgreementCodeResponseDTO>(request);
        }

        /// <summary>
        /// Shares its request DTO type with Get but names the GetAll operation and reads the reply
        /// as a collection response.
        /// </summary>
        public Response<AgreementCodeCollectionResponseDTO> GetAll(AgreementCodeRequestDTO queryRequest)
        {
            var request = ApiHelper.GetNewApiRequest(OperationNames.AgreementCode.GetAll, queryRequest);
            return _operationProxy.ExecuteOperation<AgreementCodeCollectionResponseDTO>(request);
        }

        public async Task<Response<AgreementCodeCollectionResponseDTO>> GetAllAsync(AgreementCodeRequestDTO queryRequest)
        {
            var request = ApiHelper.GetNewApiRequest(OperationNames.AgreementCode.GetAll, queryRequest);
            return await _operationProxy.ExecuteOperationAsync<AgreementCodeCollectionResponseDTO>(request);
        }

        public Response<AgreementCodeSaveChangesResponseDTO> SaveChanges(AgreementCodeSaveChangesRequestDTO queryPersistableRequest)
        {
            var request = ApiHelper.GetNewApiRequest(OperationNames.AgreementCode.SaveChanges, queryPersistableRequest);
            return _operationProxy.ExecuteOperation<AgreementCodeSaveChangesResponseDTO>(request);
        }

        public async Task<Response<AgreementCodeSaveChangesResponseDTO>> SaveChangesAsync(AgreementCodeSaveChangesRequestDTO queryPersistableRequest)
        {
            var request = ApiHelper.GetNewApiRequest(OperationNames.AgreementCode.SaveChanges, queryPersistableRequest);
            return await _operationProxy.ExecuteOperationAsync<AgreementCodeSaveChangesResponseDTO>(request);
        }

        /// <summary>
        /// Unlike the other methods, this one sends an AgreementCodeDTO itself rather than a
        /// request DTO, and the result comes back in the same response type as Get.
        /// </summary>
        public async Task<Response<AgreementCodeResponseDTO>> ValidateAgreementCodeAsync(AgreementCodeDTO agreementCode)
        {
            var request = ApiHelper.GetNewApiRequest(OperationNames.AgreementCode.ValidateAgreementCode, agreementCode);
            return await _operationProxy.ExecuteOperationAsync<AgreementCodeResponseDTO>(request);
        } 
    }
}
