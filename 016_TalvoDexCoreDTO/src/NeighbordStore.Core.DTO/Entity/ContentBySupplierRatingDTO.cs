using System;

namespace TalvoDex.Core.DTO.Entity
{
    /// <summary>
    /// Calificaciones de contenido segmentado por proveedor
    /// </summary>
    public class ContentBySupplierRatingDTO
    {
        public Guid Id { get; set; }
        
        public Guid ContentBySupplierId { get; set; }
        
        public decimal Rating { get; set; }
        
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Contenido
        /// </summary>
        public ContentBySupplierDTO ContentBySupplier { get; set; }
    }
}
