/*
 * Department query request keyed by product ids. The list starts empty rather than null, so
 * callers can add ids straight away.
 */
using Evmeria.Core.Api;
using System;
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class DepartmentRequestDTO : QueryRequest<DepartmentDTO>
    {
        #region Properties
        public List<Guid> ProductIds { get; set; } = new List<Guid>();
        #endregion
    }
}
