using Evmeria.Core.Mvvm;
using TalvoDex.Core.DTO;
using System.Collections.Generic;

namespace TalvoDex.Mobile.Entity
{
    /// <summary>
    /// Colección de opciones de la aplicación móvil.
    /// </summary>
    /// <seealso cref="AvailableCommandByUIModuleSummaryDTO" />
    public class OptionsCollection : ObservableList<AvailableCommandByUIModuleSummaryDTO>
    {
        /// <summary>
        /// Constructor por defecto.
        /// </summary>
        public OptionsCollection() : base() { }

        /// <summary>
        /// Constructor de una colección de elementos nueva que copia los elementos de una colección determinada.
        /// </summary>
        /// <param name="collection">La colección cuyos elementos se copiara en la nueva lista.</param>
        public OptionsCollection(IEnumerable<AvailableCommandByUIModuleSummaryDTO> collection) : base(collection) { }
    }
}
