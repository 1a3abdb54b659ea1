/*
 * Framework-wide fixed texts: a default title and message for unexpected errors.
 */
namespace Evmeria.Core.Shared.Properties;

/// <summary>
/// The framework's own texts.
/// </summary>
public static class Resources
{
    public static class Evmeria
    {
        public const string DefaultErrorMessage = "Ocurrió un error inesperado, por favor inténtalo nuevamente.";

        public const string DefaultErrorTitle = "Error";
    }
}
