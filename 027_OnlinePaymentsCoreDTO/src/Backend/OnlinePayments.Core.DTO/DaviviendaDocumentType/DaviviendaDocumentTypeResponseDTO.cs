/*
 * Query response typed on DaviviendaDocumentTypeDTO that adds nothing to QueryResponse.
 */
using Evmeria.Core.Api;
using OnlinePayments.Core.DTO.Entity;

namespace OnlinePayments.Core.DTO.DaviviendaDocumentType
{
    public class DaviviendaDocumentTypeResponseDTO : QueryResponse<DaviviendaDocumentTypeDTO>
    {
    }
}
