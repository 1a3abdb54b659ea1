using System;

namespace TalvoDex.Core.DTO.Entity
{
    /// <summary>
    /// Registro de las unidades de negocio a las cuales se asocia el tipo de negocio
    /// </summary>
    public class RegistrationBusinessUnitByBusinessTypeDTO
    {
        public Guid Id { get; set; }
        public Guid BusinessUnitId { get; set; }
        public Guid BusinessTypeId { get; set; }
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Relación con la tabla maestra de tipo de negocios
        /// </summary>
        public BusinessTypeDTO BusinessType { get; set; }

        /// <summary>
        /// Relación con la tabla maestra de unidades de negocio
        /// </summary>
        public BusinessUnitDTO BusinessUnit { get; set; }
    }
}
