using System;

namespace TalvoDex.Core.DTO.Entity
{
    /// <summary>
    /// Palabras claves que definen un producto
    /// </summary>
    public class ProductKeywordsDTO
    {
        public Guid Id { get; set; }
        public Guid ProductId { get; set; }
        public string ReferenceCode { get; set; }

        /// <summary>
        /// Valores separados por coma (,).
        /// No coma abierta ni cerrada: word1,word2,word3
        /// </summary>
        public string Keywords { get; set; }

        public bool IsDeleted { get; set; }
        public ProductDTO Product { get; set; }
    }
}
