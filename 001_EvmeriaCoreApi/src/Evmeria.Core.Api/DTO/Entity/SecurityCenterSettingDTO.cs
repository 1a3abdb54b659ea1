/*
 * A security center setting record that carries only its identifier.
 */
namespace Evmeria.Core.Api.DTO.Entity
{
    public class SecurityCenterSettingDTO
    {
        public Guid Id { get; set; }
    }
}
