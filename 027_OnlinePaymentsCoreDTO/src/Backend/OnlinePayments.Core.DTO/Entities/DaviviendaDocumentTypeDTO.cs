/*
 * Holds a document type's Id, Code and Description as settable properties.
 */
namespace OnlinePayments.Core.DTO.Entity
{
    public class DaviviendaDocumentTypeDTO
    {
        public Guid Id { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
    }
}
