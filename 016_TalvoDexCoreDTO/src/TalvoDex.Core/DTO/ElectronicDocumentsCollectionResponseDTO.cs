/*
 * Electronic-document collection response that adds TotalRecords, a count kept separately from the
 * item list it returns.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class ElectronicDocumentsCollectionResponseDTO : QueryCollectionResponse<ElectronicDocumentsItemReportDTO>
    {
        #region Properties
        public int TotalRecords { get; set; }
        #endregion
    }
}
