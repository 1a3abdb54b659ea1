/*
 * A user record tied by id to a user type, a company and a branch office, with a short status and
 * an IsDeleted flag.
 */
namespace Evmeria.Core.Api.DTO.Entity
{
    public class UserDTO
    {
        public Guid Id { get; set; }
        /// <summary>
        /// Declared non-nullable, but it stays null until a value is assigned.
        /// </summary>
        public string Username { get; set; } = null!;
        public string? FisrtName { get; set; }
        public string? LastName { get; set; }
        public string? Email { get; set; }
        public string? PhoneNumber { get; set; }
        public Guid UserTypeId { get; set; }
        public Guid CompanyId { get; set; }
        public Guid BranchOfficeId { get; set; }
        public short StatusId { get; set; }
        public bool IsDeleted { get; set; }
        public string? Comments { get; set; }
    }
}
