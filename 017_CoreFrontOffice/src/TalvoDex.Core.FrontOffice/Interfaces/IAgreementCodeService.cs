/*
 * Agreement code service contract that pairs synchronous and Task-returning forms of get-one,
 * get-all and save-changes, with every result wrapped in Response<T>. The same
 * AgreementCodeRequestDTO drives both the single and the collection queries. Validation instead
 * takes an AgreementCodeDTO directly and exists only in an async form.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Logger;
using Evmeria.Core.Proxy.Interfaces;
using System.Threading.Tasks;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared;

namespace TalvoDex.Core.FrontOffice.Interfaces;

public interface IAgreementCodeService
{
    Response<AgreementCodeResponseDTO> Get(AgreementCodeRequestDTO queryRequest);
    Task<Response<AgreementCodeResponseDTO>> GetAsync(AgreementCodeRequestDTO queryRequest);
    Response<AgreementCodeCollectionResponseDTO> GetAll(AgreementCodeRequestDTO queryRequest);
    Task<Response<AgreementCodeCollectionResponseDTO>> GetAllAsync(AgreementCodeRequestDTO queryRequest);
    Response<AgreementCodeSaveChangesResponseDTO> SaveChanges(AgreementCodeSaveChangesRequestDTO queryPersistableRequest);
    Task<Response<AgreementCodeSaveChangesResponseDTO>> SaveChangesAsync(AgreementCodeSaveChangesRequestDTO queryPersistableRequest);
    Task<Response<AgreementCodeResponseDTO>> ValidateAgreementCodeAsync(AgreementCodeDTO agreementCode);
}
