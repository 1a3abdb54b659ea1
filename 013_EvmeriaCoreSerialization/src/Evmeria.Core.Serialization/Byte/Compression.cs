/*
 * GZip-compresses and decompresses byte arrays entirely in memory. Both methods are static with no
 * access modifier, which makes them private, so only code inside the class can call them.
 */
using System.IO;
using System.IO.Compression;

namespace Evmeria.Core.Serialization.Byte;

public class Compression
{
    /// <summary>
    /// GZip compresses an input byte array
    /// </summary>
    static byte[] Compress(byte[] input)
    {
        using (var memoryStream = new MemoryStream())
        {
            using (var output = new GZipStream(memoryStream, CompressionMode.Compress))
            {
                // The GZipStream is disposed before ToArray runs, which flushes the last
                // compressed block and the GZip trailer into memoryStream.
                output.Write(input, 0, input.Length);
            }

            return memoryStream.ToArray();
        }
    }

    /// <summary>
    /// Decompresses an input GZip byte array
    /// </summary>
    static byte[] Decompress(byte[] input)
    {
        using (var memoryStream = new MemoryStream())
        {
            using (var compressedMemoryStream = new MemoryStream(input))
            using (var decompressionStream = new GZipStream(compressedMemoryStream, CompressionMode.Decompress))
            {
                // CopyTo reads until the compressed data ends, so the decompressed size does not
                // need to be known in advance.
                decompressionStream.CopyTo(memoryStream);
            }

            return memoryStream.ToArray();
        }
    }
}
