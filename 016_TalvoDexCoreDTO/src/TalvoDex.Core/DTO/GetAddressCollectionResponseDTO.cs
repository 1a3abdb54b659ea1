/*
 * Address collection response that also carries the available commands per UI module. That list
 * has no initialiser and is null until assigned.
 */
using Evmeria.Core.Api;
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class GetAddressCollectionResponseDTO : QueryCollectionResponse<CustomerAddressDTO>
    {
        public List<AvailableCommandByUIModuleSummaryDTO> AvailableCommandByUIModules { get; set; }
    }
}
