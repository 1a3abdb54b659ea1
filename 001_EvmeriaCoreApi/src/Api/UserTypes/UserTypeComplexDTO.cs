/*
 * Holds a user type with the users assigned to it, kept in a get-only list that starts empty.
 */
namespace Evmeria.Core.Api.DTO.Entity
{
    public class UserTypeComplexDTO
    {

        public Guid Id { get; set; }
        public string Name { get; set; } = null!;
        public bool IsDeleted { get; set; }
        public ICollection<UserComplexDTO> Users { get; } = new List<UserComplexDTO>();
    }
}
