using Evmeria.Core.Api;
using TalvoDex.Core.Shared.Enums;
using System;
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class ProductQueryFilterAndSortDTO : QueryBaseDTO
    {
        /// <summary>
        /// Obtiene o establece la configuración del ordenamiento
        /// </summary>
        public SortSetting SortSetting { get; set; }

        /// <summary>
        /// Obtiene o establece la configuración del filtro 
        /// </summary>
        public FilterSetting FilterSetting { get; set; }

        /// <summary>
        /// Filtros con id
        /// </summary>
        public FilterHierarchyParametersDTO FilterParameters { get; set; } = new FilterHierarchyParametersDTO();

        /// <summary>
        /// BrandsId 
        /// </summary>
        public List<Guid> BrandsId { get; set; } = new List<Guid>();

        /// <summary>
        /// CategoriesId
        /// </summary>
        public List<Guid> CategoriesId { get; set; } = new List<Guid>();

        /// <summary>
        /// Obtiene o establece el nombre de la marca
        /// </summary>
        public string BrandName { get; set; }

        /// <summary>
        /// Obtiene o establece el nombre de la categoría
        /// </summary>
        public string CategoryName { get; set; }

        /// <summary>
        /// Obtiene o establece el código de referencia del distribuidor
        /// </summary>
        public string DistributorReferenceCode { get; set; }

        /// <summary>
        /// Obtiene o establece el identificador de la categoria, marca o coleccion principal 
        /// con la que se busca el producto
        /// </summary>
        public Guid SourceId { get; set; }

        /// <summary>
        /// Obtiene o establece el tipo de origen con el que se filtra el producto
        /// </summary>
        public string SourceType { get; set; }
    }
}
