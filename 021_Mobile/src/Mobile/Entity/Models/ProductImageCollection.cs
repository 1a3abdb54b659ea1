/*
 * Observable list of product images; the second constructor seeds it from any sequence.
 */
using Evmeria.Core.Mvvm;
using System.Collections.Generic;

namespace TalvoDex.Mobile.Entity
{
    public class ProductImageCollection : ObservableList<ProductImage>
    {
        public ProductImageCollection() { }

        public ProductImageCollection(IEnumerable<ProductImage> collection)
            : base(collection){ }
    }
}
