/*
 * Carries the current password and the new password entered twice for a password change.
 */
namespace Evmeria.Core.Api
{
    public class UpdatePasswordRequest : Request
    {
        public string CurrentPassword { get; set; }
        public string NewPassword { get; set; }
        public string ConfirmPassword { get; set; }
    }
}
