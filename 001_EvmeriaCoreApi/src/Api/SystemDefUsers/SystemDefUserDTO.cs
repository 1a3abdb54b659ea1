/*
 * Flat counterpart of the user-system-role link. Its three references use the flat DTOs and stay
 * null until assigned, despite null!.
 */
namespace Evmeria.Core.Api.DTO.Entity
{
    public class SystemDefUserDTO
    {

        public Guid Id { get; set; }
        public Guid UserId { get; set; }
        public Guid SystemDefId { get; set; }
        public Guid RoleId { get; set; }
        public bool IsDeleted { get; set; }
        public RoleDTO Role { get; set; } = null!;
        public SystemDefDTO SystemDef { get; set; } = null!;
        public UserDTO User { get; set; } = null!;
    }
}
