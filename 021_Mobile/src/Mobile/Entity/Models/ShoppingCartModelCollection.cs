/*
 * Observable list of per-distributor cart groups; the second constructor seeds it from any
 * sequence.
 */
using Evmeria.Core.Mvvm;
using System.Collections.Generic;

namespace TalvoDex.Mobile.Entity
{
    public class ShoppingCartModelCollection : ObservableList<ShoppingCartModel>
    {
        public ShoppingCartModelCollection() : base() { }

        public ShoppingCartModelCollection(IEnumerable<ShoppingCartModel> collection) : base(collection) { }
    }
}
