/*
 * Pairs a name with an ElectronicDocumentEnum value for one electronic document.
 */
using TalvoDex.Core.Shared.Enums;

namespace TalvoDex.Mobile.Entity
{
    public class ElectronicDocument
    {
        public string Name { get; set; }
        public ElectronicDocumentEnum ElectronicDocumentEnum { get; set; }
    }
}
