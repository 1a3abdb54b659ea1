/*
 * Query collection response of AssociationMinifiedDTO items that adds only a parameterless
 * constructor.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{

    public class AssociationByBusinessTypeCollectionResponseDTO : QueryCollectionResponse<AssociationMinifiedDTO>
    {
        public AssociationByBusinessTypeCollectionResponseDTO() { }
    }
}
