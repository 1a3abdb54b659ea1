/*
 * Holds one supplier content item: title, description, thumbnail and document URLs, an optional
 * expiration, a sort position, a content type string, and flags for downloading and for showing it
 * in the account area.
 */
using System;

namespace TalvoDex.Core.DTO.Entity
{
    /// <summary>
    /// Contenido segmentado por proveedor
    /// </summary>
    public class ContentBySupplierDTO
    {
        public Guid Id { get; set; }
        
        public string Title { get; set; }
        
        public string Description { get; set; }
        
        public string ThumbImageUrl { get; set; }
        
        public string DocumentUrl { get; set; }
        
        public DateTime? Expiration { get; set; }
        
        public int Sort { get; set; }
        
        public bool IsDeleted { get; set; }
        
        public string ContentType { get; set; }
        
        public bool AllowDownload { get; set; }
        
        public bool ShowInMyAccount { get; set; }
    }
}
