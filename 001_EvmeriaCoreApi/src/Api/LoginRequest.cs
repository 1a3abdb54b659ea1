namespace Evmeria.Core.Api
{
    /// <summary>
    /// Provides a default request class for services that needs user authentication.
    /// </summary>
    public class LoginRequest : AccountRequest
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
