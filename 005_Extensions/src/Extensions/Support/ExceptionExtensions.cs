/*
 * Joins an exception's message with each inner exception's message, outermost first, with no
 * separator between them.
 */
namespace Evmeria.Core.Extensions;

public static class ExceptionExtensions
{
    public static string GetFullExceptionMessage(this Exception exception)
        => GetExceptionMessage( exception );
    static string GetExceptionMessage(Exception exception)
        => exception.Message + ( exception.InnerException != null ? GetExceptionMessage( exception.InnerException ) : string.Empty );
}
