using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{

    public class AgreementCodeSaveChangesRequestDTO : QueryPersistableRequest<AgreementCodeDTO>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AgreementCodeSaveChangesRequestDTO"/> class.
        /// </summary>
        public AgreementCodeSaveChangesRequestDTO()
        {
        }
    }
}
