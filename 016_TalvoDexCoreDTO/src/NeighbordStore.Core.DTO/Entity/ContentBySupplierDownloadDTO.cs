using System;

namespace TalvoDex.Core.DTO.Entity
{
    /// <summary>
    /// Descargas de contenido segmentado por proveedor
    /// </summary>
    public class ContentBySupplierDownloadDTO
    {
        public Guid Id { get; set; }
        
        public Guid ContentBySupplierId { get; set; }
        
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Contenido
        /// </summary>
        public ContentBySupplierDTO ContentBySupplier { get; set; }
    }
}
