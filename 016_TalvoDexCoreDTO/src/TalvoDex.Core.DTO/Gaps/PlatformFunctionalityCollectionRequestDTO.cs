/*
 * Functionality query request carrying an ApplyTo string and an IsAvailable flag, which defaults
 * to false.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class PlatformFunctionalityCollectionRequestDTO : QueryRequest<PlatformFunctionalityDTO>
    {
        public string ApplyTo { get; set; }
        public bool IsAvailable { get; set; }
    }
}
