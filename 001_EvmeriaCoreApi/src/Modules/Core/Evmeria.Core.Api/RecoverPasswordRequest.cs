/*
 * Names the user whose password is to be recovered, plus the sender, subject and body of the
 * email.
 */
namespace Evmeria.Core.Api
{
    public class RecoverPasswordRequest : Request
    {
        public string Username { get; set; }
        public string FromEmail { get; set; }
        public string SubjectEmail { get; set; }
        public string BodyEmail { get; set; }
    }
}
