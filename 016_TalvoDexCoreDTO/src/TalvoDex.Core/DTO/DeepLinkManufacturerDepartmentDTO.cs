/*
 * Manufacturer or department part of a deep link: an optional id, a name, and the source type and
 * source base strings.
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class DeepLinkManufacturerDepartmentDTO
    {
        public Guid? Id { get; set; }

        public string Name { get; set; }

        public string SourceType { get; set; }

        public string SourceBase { get; set; }
    }
}
