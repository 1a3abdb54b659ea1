/*
 * Collection query response typed to NeighborhoodComboElementDTO, adding no members of its own.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class NeighborhoodComboElementCollectionResponseDTO : QueryCollectionResponse<NeighborhoodComboElementDTO>
    {
    }
}
