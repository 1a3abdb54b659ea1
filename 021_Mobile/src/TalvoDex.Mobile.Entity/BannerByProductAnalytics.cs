namespace TalvoDex.Mobile.Entity
{
    public class BannerByProductAnalytics
    {
        /// <summary>
        /// Propiedad que almacena el identifcador del producto.
        /// </summary>
        public string ItemId { get; set; }

        /// <summary>
        /// Propiedad que almacena el nombre del producto.
        /// </summary>
        public string ItemName { get; set; }

        /// <summary>
        /// Propiedad que almacena el nombre del departamento.
        /// </summary>
        public string Department { get; set; }

        /// <summary>
        /// Propiedad que almacena el nombre de la clasificación.
        /// </summary>
        public string Classification { get; set; }

        /// <summary>
        /// Propiedad que almacena el precio del producto.
        /// </summary>
        public decimal Price { get; set; }

        /// <summary>
        /// Propiedad que almacena el nombre del fabricante.
        /// </summary>
        public string Manufacturer { get; set; }
    }
}
