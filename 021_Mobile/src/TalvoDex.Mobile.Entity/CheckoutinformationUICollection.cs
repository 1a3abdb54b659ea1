using Evmeria.Core.Mvvm;
using System.Collections.Generic;

namespace TalvoDex.Mobile.Entity
{
    /// <summary>
    /// Colección de información del checkout de la aplicación móvil.
    /// </summary>
    /// <seealso cref="ObservableList{CheckoutInformationUI}" />
    public class CheckoutInformationUICollection : ObservableList<CheckoutInformationUI>
    {
        /// <summary>
        /// Constructor por defecto.
        /// </summary>
        public CheckoutInformationUICollection() : base() { }

        /// <summary>
        /// Constructor de una colección de elementos nueva que copia los elementos de una colección determinada.
        /// </summary>
        /// <param name="collection">La colección cuyos elementos se copiara en la nueva lista.</param>
        public CheckoutInformationUICollection(IEnumerable<CheckoutInformationUI> collection) : base(collection) { }
    }
}
