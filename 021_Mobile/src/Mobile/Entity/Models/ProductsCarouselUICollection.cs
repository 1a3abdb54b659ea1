/*
 * Observable list of nullable banner pop-up entries for a carousel; the second constructor seeds
 * it from any sequence.
 */
using Evmeria.Core.Mvvm;
using TalvoDex.Core.DTO;
using System.Collections.Generic;

namespace TalvoDex.Mobile.Entity
{
    public class ProductsCarouselUICollection : ObservableList<BannerPopUpInformationDTO?>
    {
        public ProductsCarouselUICollection() { }

        public ProductsCarouselUICollection(IEnumerable<BannerPopUpInformationDTO?> collection)
            : base(collection) { }
    }
}
