// TalvoDex backend stand-in for this project (not the real TalvoDex backend): password hashing.
// Format "PBKDF2-SHA256:<iterations>:<salt base64>:<hash base64>".
using System.Security.Cryptography;

namespace TalvoDexServer;

public static class Passwords
{
    private const int Iterations = 100_000;

    public static string Hash(string password)
    {
        var salt = RandomNumberGenerator.GetBytes(16);
        var hash = Rfc2898DeriveBytes.Pbkdf2(password, salt, Iterations, HashAlgorithmName.SHA256, 32);
        return $"PBKDF2-SHA256:{Iterations}:{Convert.ToBase64String(salt)}:{Convert.ToBase64String(hash)}";
    }

    public static bool Verify(string? password, string stored)
    {
        var parts = stored.Split(':');
        if (password is null || parts.Length != 4 || parts[0] != "PBKDF2-SHA256") return false;
        var expected = Convert.FromBase64String(parts[3]);
        var actual = Rfc2898DeriveBytes.Pbkdf2(password, Convert.FromBase64String(parts[2]), int.Parse(parts[1]), HashAlgorithmName.SHA256, expected.Length);
        return CryptographicOperations.FixedTimeEquals(actual, expected);
    }

    /// <summary>The stand-in's password rule: at least 8 characters with a letter and a digit.</summary>
    public static string? Weakness(string? password) =>
        password is null || password.Length < 8 || !password.Any(char.IsLetter) || !password.Any(char.IsDigit)
            ? "La contraseña debe tener al menos 8 caracteres, con letras y números."
            : null;
}
