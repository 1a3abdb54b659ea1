namespace TalvoDex.Mobile.Entity
{
    /// <summary>
    /// Clase para enviar analytics de un banner por categoria
    /// </summary>
    public class BannerByCategoryAnalytics
    {
        /// <summary>
        /// Propiedad que almacena el identificador de la categoria.
        /// </summary>
        public string CategoryId { get; set; }

        /// <summary>
        /// Propiedad que almacena el nombre de la categoria.
        /// </summary>
        public string CategoryName { get; set; }

        /// <summary>
        /// Propiedad que almacena el identificador del departamento.
        /// </summary>
        public string DepartmentId { get; set; }

        /// <summary>
        /// Propiedad que almacena el nombre del departamento.
        /// </summary>
        public string DepartmentName { get; set; }

        /// <summary>
        /// Propiedad que almacena el nombre del fabricante.
        /// </summary>
        public string Manufacturer { get; set; }
    }
}
