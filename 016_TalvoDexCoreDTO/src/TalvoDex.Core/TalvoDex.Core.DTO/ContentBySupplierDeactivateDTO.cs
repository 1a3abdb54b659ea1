/*
 * Holds a list of content ids that starts empty rather than null.
 */
using System;
using System.Collections.Generic;

namespace TalvoDex.Core.DTO;

public class ContentBySupplierDeactivateDTO
{
    public List<Guid> ContentBySupplierIdCollection { get; set; } = new List<Guid>();
}
