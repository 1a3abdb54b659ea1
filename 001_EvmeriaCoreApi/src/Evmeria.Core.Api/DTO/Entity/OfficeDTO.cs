/*
 * An office record belonging to a company, with an IsDeleted flag.
 */
namespace Evmeria.Core.Api.DTO.Entity
{
    public class OfficeDTO
    {
        public Guid Id { get; set; }
        public string? Name { get; set; }
        public string? Description { get; set; }
        public Guid CompanyId { get; set; }
        public bool IsDeleted { get; set; }
    }
}
