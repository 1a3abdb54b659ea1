/*
 * Request for the marking configuration of one product at one branch office.
 */
using Evmeria.Core.Api;
using System;

namespace TalvoDex.Core.DTO
{
    public class MarkingBottleConfigurationRequestDTO: QueryRequest<MarkingBottleConfigurationDTO>
    {
        public Guid BranchOfficeId { get; set; }

        public Guid ProductId { get; set; }
    }
}
