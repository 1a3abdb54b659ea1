/*
 * Persistable request saving one registration image, with its content as a string and its image
 * type code.
 */
using Evmeria.Core.Api;
using TalvoDex.Core.DTO.Entity;
using TalvoDex.Core.Shared.Enums;

namespace TalvoDex.Core.DTO
{
    public class RegistrationImagesByRequestSaveChangesRequestDTO : QueryPersistableRequest<RegistrationImagesByRequestDTO>
    {
        public string ImageContent { get; set; }
        public RegistrationImageTypeCode RegistrationImageTypeCode { get; set; }
    }
}
