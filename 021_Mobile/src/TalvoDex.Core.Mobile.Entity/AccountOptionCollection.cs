using Evmeria.Core.Mvvm;
using System.Collections.Generic;

namespace TalvoDex.Mobile.Entity
{
    /// <summary>
    /// Colección de opciones del menu de la aplicación móvil.
    /// </summary>
    /// <seealso cref="AccountOption" />
    public class AccountOptionCollection : ObservableList<AccountOption>
    {
        /// <summary>
        /// Constructor por defecto.
        /// </summary>
        public AccountOptionCollection() : base() { }

        /// <summary>
        /// Constructor de una colección de elementos nueva que copia los elementos de una colección determinada.
        /// </summary>
        /// <param name="collection">La colección cuyos elementos se copiara en la nueva lista.</param>
        public AccountOptionCollection(IEnumerable<AccountOption> collection) : base(collection) { }
    }
}
