/*
 * Optional file, archive and database output values held as plain data; nothing here validates
 * them, and the nullable numbers tell unset from zero.
 */
using System.Text;

namespace Evmeria.Core.Configuration.Settings
{
    public class LoggerProperties
    {
        public string FileName { get; set; }
        public int? ArchiveAboveSize { get; set; }
        public string Encoding { get; set; }
        public int? MaxArchiveFiles { get; set; }
        public string ParametersSeparator { get; set; }
        public string ConnectionString { get; set; }
        public string CommandText { get; set; }
        public string TableName { get; set; }
    }
}
