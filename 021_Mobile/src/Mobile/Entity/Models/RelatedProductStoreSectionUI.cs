/*
 * A titled group of related product cards held in a collection that relays quantity changes.
 */
using Evmeria.Core.Mvvm;
using TalvoDex.Core.DTO.Entity;

namespace TalvoDex.Mobile.Entity
{
    public class RelatedProductStoreSectionUI
    {
        public string Title { get; set; }
        public RelatedProductStoreCardCollectionUI RelatedProductStoreCardCollection { get; set; }
    }
}
