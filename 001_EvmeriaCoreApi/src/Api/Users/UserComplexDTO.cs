/*
 * Holds a user account with its company, branch office and user type, plus its branch office
 * links, direct permission grants and system assignments. Scalar ids sit beside the typed
 * references, so either can be filled independently of the other.
 */
namespace Evmeria.Core.Api.DTO.Entity
{
    public class UserComplexDTO
    {

        public Guid Id { get; set; }
        public string Username { get; set; } = null!;
        public string Password { get; set; } = null!;
        public string? PreviousPassword { get; set; }
        public string? FisrtName { get; set; }
        public string? LastName { get; set; }
        public string? Email { get; set; }
        public string? PhoneNumber { get; set; }
        public bool Perpetual { get; set; }
        public Guid UserTypeId { get; set; }
        public Guid CompanyId { get; set; }
        public Guid BranchOfficeId { get; set; }
        /// <summary>
        /// A short code here, unlike the string StatusId used by security codes.
        /// </summary>
        public short StatusId { get; set; }
        public bool IsDeleted { get; set; }
        public DateTime? PasswordModifiedAt { get; set; }
        public string? Comments { get; set; }
        /// <summary>
        /// The null! initializer only satisfies the nullable checker, so these three references are
        /// null until they are assigned.
        /// </summary>
        public BranchOfficeComplexDTO BranchOffice { get; set; } = null!;
        public CompanyComplexDTO Company { get; set; } = null!;
        public UserTypeComplexDTO UserType { get; set; } = null!;
        /// <summary>
        /// Get-only and created empty, so these lists can be added to but never replaced or left
        /// null.
        /// </summary>
        public ICollection<BranchOfficeUserComplexDTO> BranchOfficeUsers { get; } = new List<BranchOfficeUserComplexDTO>();
        public ICollection<PermissionsByUserComplexDTO> PermissionsByUsers { get; } = new List<PermissionsByUserComplexDTO>();
        public ICollection<SystemDefUserComplexDTO> SystemDefUsers { get; } = new List<SystemDefUserComplexDTO>();
    }
}
