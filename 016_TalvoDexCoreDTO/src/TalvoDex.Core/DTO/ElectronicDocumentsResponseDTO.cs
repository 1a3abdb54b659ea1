/*
 * Single electronic-document response that adds a Url string beside the inherited item.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class ElectronicDocumentsResponseDTO : QueryResponse<ElectronicDocumentsItemReportDTO>
    {
        public string Url { get; set; }
    }
}
