using System.Collections.Generic;

namespace TalvoDex.Mobile.Entity
{
    /// <summary>
    /// Colección de opciones de la aplicación móvil.
    /// </summary>
    /// <seealso cref="ApplicationOption" />
    public class ApplicationOptionCollection : List<ApplicationOption>
    {
        /// <summary>
        /// Constructor por defecto.
        /// </summary>
        public ApplicationOptionCollection() : base() { }

        /// <summary>
        /// Constructor de una colección de elementos nueva que copia los elementos de una colección determinada.
        /// </summary>
        /// <param name="collection">La colección cuyos elementos se copiara en la nueva lista.</param>
        public ApplicationOptionCollection(IEnumerable<ApplicationOption> collection) : base(collection) { }
    }
}
