/*
 * Appends diagnostic records about the logger itself to a plain text file, apart from NLog. Each
 * record lists the time, the caller's member, file and line, the message and any exception with
 * its stack trace, and ends with a line of 100 dashes.
 */
namespace Evmeria.Core.Logger.Helpers
{
    using Evmeria.Core.Extensions;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Text;

    /// <summary>
    /// Used to manage logs.
    /// </summary>
    internal static class LogHelper
    {
        /// <summary>
        /// Used to write logs for internal use only.
        /// </summary>
        public static void WriteInternalLog(string logPath, List<string> messages, Exception exception = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            messages.ForEach(m =>
            {
                // Caller details are passed on explicitly, so every record names the original
                // caller rather than this lambda.
                WriteInternalLog(logPath, m, exception, memberName, sourceFilePath, sourceLineNumber);
            });
        }

        /// <summary>
        /// Used to write logs for internal use only.
        /// </summary>
        public static void WriteInternalLog(string logPath, string message, Exception exception = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            // A record is written only when there is a non-blank message or an exception.
            if (string.IsNullOrWhiteSpace(message) && exception is null)
            {
                return;
            }

            StringBuilder stringBuilder = new StringBuilder();

            stringBuilder.AppendLine($"Fecha: '{DateTime.Now.ToString()}'");

            stringBuilder.AppendLine($"MemberName: '{memberName}'.");

            stringBuilder.AppendLine($"SourceFilePath: '{sourceFilePath}'.");

            stringBuilder.AppendLine($"SourceLineNumber: '{sourceLineNumber}'.");

            stringBuilder.AppendLine($"Message: '{message}'.");

            if (exception != null)
            {
                stringBuilder.AppendLine($"Exception: '{exception.GetFullExceptionMessage()}'{Environment.NewLine}StackTrace: '{exception.StackTrace}'.");
            }

            stringBuilder.AppendLine("".PadLeft(100, '-'));

            // The file is opened in append mode for each record with ISO-8859-1 encoding; any
            // failure to open or write is caught here and not rethrown.
            try
            {
                using StreamWriter streamWriter = new StreamWriter(logPath, true, Encoding.GetEncoding("ISO-8859-1"));

                streamWriter.Write(stringBuilder.ToString());
            }
            catch (Exception) // Ignore exception
            {
                // Ignore exception
            }
        }
    }
}
