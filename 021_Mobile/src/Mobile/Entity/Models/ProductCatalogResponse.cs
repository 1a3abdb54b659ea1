/*
 * Result of a catalogue query: messages for the user, product cards, filter sections and a line
 * count used for product names.
 */
using TalvoDex.Core.DTO;

namespace TalvoDex.Mobile.Entity
{
    public class ProductCatalogResponse
    {
        public UserMessagesCollection UserMessages { get; set; }
        public ProductCardUICollection? ProductCardsUI { get; set; }
        public FilterSectionCollectionDTO FilterSectionCollection { get; set; }
        public int ProductNameAmountLines { get; set; }
    }
}
