/*
 * Request whose base is typed with DaviviendaDocumentTypeDTO and that adds no members.
 */
using OnlinePayments.Core.DTO.Entity;

namespace OnlinePayments.Core.DTO.DaviviendaDocumentType
{
    public class DaviviendaDocumentTypeRequestDTO : OnlinePaymentRequestBase<DaviviendaDocumentTypeDTO>
    {
    }
}
