/*
 * Exposes two business-certificate calls. Each builds an API request from an operation name and
 * the caller's CustomerBusinessCertificateRequestDTO, awaits it through the injected operation
 * proxy and returns the Response as received. Both methods share the same request and response
 * types and differ only in the operation they name. Nothing in the class ties a PDF generation
 * call to an earlier fetch.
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
    /// CustomerBusinessCertificate: aggregate Service
    /// </summary>
    [RegisterDependency]
    public class CustomerBusinessCertificateService : ICustomerBusinessCertificateService
    {
        /// <summary>
        /// This is the injected proxy that both methods send their requests through. It is assigned
        /// once in the constructor.
        /// </summary>
        private readonly IOperationProxy _operationProxy;

        /// <summary>
        /// Constructor default
        /// </summary>
        public CustomerBusinessCertificateService(IOperationProxy operationProxy)
        {
            _operationProxy = operationProxy;
        }

        /// <summary>
        /// Get CustomerBusinessCertificate
        /// </summary>
        /// <param name="queryRequest">The CustomerBusinessCertificateRequestDTO</param>
        /// <returns>The Response</returns>
        public async Task<Response<CustomerBusinessCertificateResponseDTO>> GetAsync(CustomerBusinessCertificateRequestDTO queryRequest)
        {
            var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerBusinessCertificate.Get, queryRequest);
            var response = await _operationProxy.ExecuteOperationAsync<CustomerBusinessCertificateResponseDTO>(request);
            return response;
        }

        /// <summary>
        /// Generate CustomerBusinessCertificate Pdf
        /// </summary>
        /// <param name="queryRequest">The CustomerBusinessCertificateRequestDTO</param>
        /// <returns>The Response</returns>
        public async Task<Response<CustomerBusinessCertificateResponseDTO>> GenerateBusinessCertificatePdfAsync(CustomerBusinessCertificateRequestDTO queryRequest)
        {
            // Only the operation name differs from GetAsync. Whatever the PDF operation produces
            // therefore arrives in the same CustomerBusinessCertificateResponseDTO shape.
            var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerBusinessCertificate.GenerateBusinessCertificatePdf, queryRequest);
            var response = await _operationProxy.ExecuteOperationAsync<CustomerBusinessCertificateResponseDTO>(request);
            return response;
        }
    }
}
