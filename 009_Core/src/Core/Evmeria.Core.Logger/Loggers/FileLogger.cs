namespace Evmeria.Core.Logger.Loggers
{
    using Evmeria.Core.Configuration.Settings;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Defines the work to do with the created file logger.
    /// </summary>
    internal class FileLogger : LoggerBase
    {
        /// <summary>
        /// Gets the file name.
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// Gets the file size to archive.
        /// </summary>
        public int? ArchiveAboveSize { get; private set; }

        /// <summary>
        /// Gets the encoding.
        /// </summary>
        public string Encoding { get; private set; }

        /// <summary>
        /// Gets the files archive files.
        /// </summary>
        public int? MaxArchiveFiles { get; private set; }

        /// <summary>
        /// Gets the parameters separator.
        /// </summary>
        public string Separator { get; private set; }

        /// <inheritdoc />
        protected override void SetProperties(LoggerProperties loggerProperties)
        {
            FileName = System.IO.Path.Combine(LogPath, loggerProperties.FileName);

            ArchiveAboveSize = loggerProperties.ArchiveAboveSize;

            Encoding = loggerProperties.Encoding;

            MaxArchiveFiles = loggerProperties.MaxArchiveFiles;

            Separator = loggerProperties.ParametersSeparator;
        }

        /// <inheritdoc />
        protected override void ValidateProperties()
        {
            base.ValidateProperties();

            if (string.IsNullOrEmpty(FileName))
            {
                Errors.Add($"{nameof(FileLogger)}: The '{nameof(FileName)}' is required");
            }

            if (!ArchiveAboveSize.HasValue)
            {
                Errors.Add($"{nameof(FileLogger)}: The '{nameof(ArchiveAboveSize)}' is required");
            }

            if (!MaxArchiveFiles.HasValue)
            {
                Errors.Add($"{nameof(FileLogger)}: The '{nameof(MaxArchiveFiles)}' is required");
            }
        }
    }
}
