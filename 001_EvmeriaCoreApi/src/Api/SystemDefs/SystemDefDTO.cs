/*
 * Flat form of a system definition: it keeps the id and the optional group reference but none of
 * the collections held by the complex variant.
 */
namespace Evmeria.Core.Api.DTO.Entity
{
    public class SystemDefDTO
    {

        public Guid Id { get; set; }
        public string Name { get; set; } = null!;
        public bool IsDeleted { get; set; }
        public Guid SystemDefGroupId { get; set; }
        public string TypeId { get; set; } = null!;
        public SystemDefGroupDTO? SystemDefGroup { get; set; }
    }
}
