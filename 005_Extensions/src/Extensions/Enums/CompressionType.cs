/*
 * Selects the gzip format Compression uses; Gzip aliases the length-prefixed mode.
 */
namespace Evmeria.Core.Extensions;

public enum CompressionType
{
    GZipStreamLevelOptimal,
    GZipStreamModeCompress,
    Gzip = GZipStreamModeCompress
}
