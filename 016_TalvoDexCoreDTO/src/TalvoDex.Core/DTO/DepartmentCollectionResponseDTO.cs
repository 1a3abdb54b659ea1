/*
 * Collection response for departments whose items are typed as ClassificationDTO, not
 * DepartmentDTO.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class DepartmentCollectionResponseDTO : QueryCollectionResponse<ClassificationDTO>
    {

    }
}
