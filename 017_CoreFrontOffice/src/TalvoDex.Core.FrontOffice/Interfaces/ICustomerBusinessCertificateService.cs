/*
 * Business certificate contract in which fetching and PDF generation share the same request and
 * response types, so a caller reads the PDF result from a CustomerBusinessCertificateResponseDTO.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Proxy.Interfaces;
using System.Threading.Tasks;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared;

namespace TalvoDex.Core.FrontOffice.Interfaces;

public interface ICustomerBusinessCertificateService
{
    Task<Response<CustomerBusinessCertificateResponseDTO>> GetAsync(CustomerBusinessCertificateRequestDTO queryRequest);
    Task<Response<CustomerBusinessCertificateResponseDTO>> GenerateBusinessCertificatePdfAsync(CustomerBusinessCertificateRequestDTO queryRequest);
}
