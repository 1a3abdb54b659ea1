using Evmeria.Core.Api;
using System;

namespace TalvoDex.Core.DTO
{
    public class QueryBaseDTO : PagedRequest
    {
        /// <summary>
        /// Obtiene o establece el identificador de la unidad de negocio
        /// </summary>
        public Guid BusinessUnitId { get; set; }

        /// <summary>
        /// Obtiene o establece el identificador de la sucursal
        /// </summary>
        public Guid BranchOfficeId { get; set; }

        /// <summary>
        /// Obtiene o establece el identificador de la dirección del cliente
        /// </summary>
        public Guid CustomerAddressId { get; set; }
    }
}
