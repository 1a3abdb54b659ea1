/*
 * Query collection response of CityWithBranchOfficeDTO items that declares no members of its own.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class CityWithBranchOfficeCollectionResponseDTO: QueryCollectionResponse<CityWithBranchOfficeDTO>
    {

    }
}
