/*
 * One permission entry with an id, an optional parent id, a path, a name, a sort value, a target
 * and an icon.
 */
using System;

namespace Evmeria.Core.Api
{
    public class SystemDefPermission
    {
        public Guid Id { get; set; }
        public Guid? ParentId { get; set; }
        public string Path { get; set; }
        public string Name { get; set; }
        public int Sort { get; set; }
        public string Target { get; set; }
        public string Icon { get; set; }
    }
}
