/*
 * Has the same shape as the address complement label request: an empty QueryRequest typed on
 * SettingsDTO.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class CreateAddressNeighborhoodComplementLabelRequestDTO : QueryRequest<SettingsDTO>
    {
    }
}
