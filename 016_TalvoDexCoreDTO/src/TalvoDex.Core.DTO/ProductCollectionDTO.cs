using System.Collections.Generic;


namespace TalvoDex.Core.DTO
{	
    /// <summary>
    /// Representa una coleccion de productos
    /// </summary>	
	public class ProductCollectionDTO : List<ProductDTO>
    {
		/// <summary>
		/// Inicializa una nueva instancia de la clase ProductCollectionDTO
		/// </summary>
        public ProductCollectionDTO(): base()
        {
                        
        }
		/// <summary>
		/// Inicializa una nueva instancia de la clase ProductCollectionDTO
		/// </summary>
		/// <param name="collection">Un coleccion</param>
        public ProductCollectionDTO(IEnumerable<ProductDTO> collection): base(collection)
        {
            
        }
    }
}
