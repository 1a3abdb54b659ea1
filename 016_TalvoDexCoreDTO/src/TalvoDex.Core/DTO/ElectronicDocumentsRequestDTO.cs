/*
 * Lookup input for electronic documents by type, identification, document number and customer
 * account, with the wanted file type.
 */
namespace TalvoDex.Core.DTO
{
    public class ElectronicDocumentsRequestDTO
    {
        public string DocumentType { get; set; }

        public string Identification { get; set; }

        public string DocumentNumber { get; set; }

        public string CustomerAccount { get; set; }

        public string FileType { get; set; }
    }
}
