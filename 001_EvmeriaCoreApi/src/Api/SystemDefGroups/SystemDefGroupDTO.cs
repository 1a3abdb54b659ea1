/*
 * Flat form of a system group: id, name and deletion flag, with no collections.
 */
namespace Evmeria.Core.Api.DTO.Entity
{
    public class SystemDefGroupDTO
    {

        public Guid Id { get; set; }
        public string Name { get; set; } = null!;
        public bool IsDeleted { get; set; }
    }
}
