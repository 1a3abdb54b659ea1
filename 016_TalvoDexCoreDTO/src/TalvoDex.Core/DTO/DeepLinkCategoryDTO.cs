/*
 * Category part of a deep link: an optional id, a name and a department name.
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class DeepLinkCategoryDTO
    {
        public Guid? Id { get; set; }

        public string Name { get; set; }

        public string DepartmentName { get; set; }
    }
}
