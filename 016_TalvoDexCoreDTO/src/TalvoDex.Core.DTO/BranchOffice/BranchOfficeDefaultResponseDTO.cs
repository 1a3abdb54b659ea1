/*
 * Query response carrying a BranchOfficeDTO that declares no members of its own.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class BranchOfficeDefaultResponseDTO: QueryResponse<BranchOfficeDTO>
    {
    }
}
