using Evmeria.Core.Extensions;
using TalvoDex.Mobile.Entity.Enums;
using System;

namespace TalvoDex.Mobile.Entity
{
    /// <summary>
    /// Clase que representa las opciones de navegación entre vistas.
    /// </summary>
    public class NavigationOptions
    {
        public NavigationOptions SetPropery(Action<NavigationOptions> action)
        {
            ArgumentNullException.ThrowIfNull(action, nameof(action));
            var uiEntity = this.Serialize().Deserialize<NavigationOptions>();
            action.Invoke(uiEntity);
            return uiEntity;
        }

        /// <summary>
        /// Propiedad que obtiene o establece la opcion del menu a la que se quiere ir.
        /// </summary>
        public AccountOption AccountOption { get; set; }
        /// <summary>
        /// Propiedad que obtiene o establece el id de la categoría por la cuál se quiere realizar un filtro.
        /// </summary>
        public Guid CategoryId { get; set; }
        /// <summary>
        /// Propiedad que obtiene o establece nombre de la categoria.
        /// </summary>
        public string CategoryName { get; set; } = string.Empty;
        /// <summary>
        /// Propiedad que obtiene o establece nombre del departamento.
        /// </summary>
        public string DepartmentName { get; set; } = string.Empty;
        /// <summary>
        /// Propiedad que obtiene o establece la url de la imagen de la alianza.
        /// </summary>
        public string AllianceImageUrl { get; set; } = string.Empty;
        /// <summary>
        /// Propiedad que obtiene o establece nombre de la subcategoria.
        /// </summary>
        public string SubCategoryName { get; set; } = string.Empty;
        /// <summary>
        /// Propiedad que obtiene o establece el tipo de busqueda.
        /// </summary>
        public SearchType SearchType { get; set; }
        /// <summary>
        /// Propiedad que obtiene o establece platformoption
        /// </summary>
        public PlatformOption PlatformOption { get; set; }
        /// <summary>
        /// Propiedad que obtiene o establece el texto de ayuda del buscador.
        /// </summary>
        public string SearchPlaceholderText { get; set; }
    }
}
