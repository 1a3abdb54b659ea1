/*
 * Option-card query request that combines branch office and customer address Guids with a source
 * id, a source type and a source base, named like the matching PlatformOptionCardDTO fields.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class PlatformOptionCardRequestDTO : QueryRequest<PlatformOptionCardDTO>
    {
        public Guid BranchOfficeId { get; set; }
        public Guid CustomerAddressId { get; set; }
        public Guid SourceId { get; set; }
        public string SourceType { get; set; }
        public string SourceBase { get; set; }
    }
}
