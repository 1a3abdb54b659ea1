using Evmeria.Core.Mvvm;
using System.Collections.Generic;

namespace TalvoDex.Mobile.Entity
{
    /// <summary>
    /// Colección que contiene el listado UI de favoritos
    /// </summary>
    public class FavoriteListUICollection : ObservableList<FavoriteListUI>
    {
        public FavoriteListUICollection() : base() { }

        public FavoriteListUICollection(IEnumerable<FavoriteListUI> collection) : base(collection) { }

        public FavoriteListUICollection(List<FavoriteListUI> list) : base(list) { }
    }
}
