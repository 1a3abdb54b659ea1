/*
 * Empty query request typed on SettingsDTO; all of its members come from QueryRequest.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class CreateAddressComplementLabelRequestDTO : QueryRequest<SettingsDTO>
    {
    }
}
