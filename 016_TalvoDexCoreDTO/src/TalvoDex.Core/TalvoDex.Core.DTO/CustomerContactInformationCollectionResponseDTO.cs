/*
 * Collection response of CustomerContactInformationDTO items that adds no members.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class CustomerContactInformationCollectionResponseDTO : QueryCollectionResponse<CustomerContactInformationDTO> { }
}
