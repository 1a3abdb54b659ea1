/*
 * Converts strings to gzip-compressed bytes and back, in one of two formats chosen by
 * CompressionType. The public Compress and DeCompress dispatch on the same enum value, so bytes
 * must be decompressed with the type used to compress them. The optimal format is plain gzip
 * output. The default format puts the four-byte length of the UTF-8 input in front of the gzip
 * data, and the reader uses that length to size its buffer.
 */
using System.IO.Compression;
using System.Text;

namespace Evmeria.Core.Extensions;

static class Compression
{
    public static byte[] Compress(string @string, CompressionType compressionType = CompressionType.GZipStreamModeCompress)
    {
        return compressionType == CompressionType.GZipStreamLevelOptimal
            ? OptimalToByteArray( @string ) :
            CompressToByteArray( @string );
    }

    public static string DeCompress(byte[] array, CompressionType compressionType = CompressionType.GZipStreamModeCompress)
    {
        return compressionType == CompressionType.GZipStreamLevelOptimal
            ? OptimalDeCompress( array ) :
            DeCompress( array );
    }

    static byte[] OptimalToByteArray(string @string)
    {
        byte[] data = Encoding.UTF8.GetBytes( @string );

        using var output = new MemoryStream();

        // Disposing the gzip stream before ToArray flushes the final block and trailer into
        // output.
        using ( var zipStream = new GZipStream( output, CompressionLevel.Optimal ) )
        {
            zipStream.Write( data, 0, data.Length );
        }

        return output.ToArray();
    }

    static byte[] CompressToByteArray(string @string)
    {
        byte[] data = Encoding.UTF8.GetBytes( @string );

        using var output = new MemoryStream();

        using ( var zipStream = new GZipStream( output, CompressionMode.Compress, leaveOpen: true ) )
        {
            zipStream.Write( data, 0, data.Length );
        }

        output.Position = 0;

        byte[] outputByteArray = new byte[ output.Length ];

        output.Read( outputByteArray, 0, outputByteArray.Length );

        // Layout is four bytes of uncompressed UTF-8 byte count in platform byte order, then the
        // gzip data; for example, "héllo" stores 6 because é takes two bytes.
        byte[] bufferByte = new byte[ outputByteArray.Length + 4 ];
        Buffer.BlockCopy( outputByteArray, 0, bufferByte, 4, outputByteArray.Length );
        Buffer.BlockCopy( BitConverter.GetBytes( data.Length ), 0, bufferByte, 0, 4 );

        return bufferByte;
    }

    static string OptimalDeCompress(byte[] array)
    {
        using var arrayStream = new MemoryStream( array );
        using var outputStream = new MemoryStream();

        using ( var zipStream = new GZipStream( arrayStream, CompressionMode.Decompress ) )
        {
            zipStream.CopyTo( outputStream );
        }

        return Encoding.UTF8.GetString( outputStream.ToArray() );
    }

    static string DeCompress(byte[] array)
    {
        byte[] gzip = array;

        using var stream = new MemoryStream();

        // Reads the length prefix; an array shorter than four bytes makes BitConverter throw.
        int msgLength = BitConverter.ToInt32( gzip, 0 );

        stream.Write( gzip, 4, gzip.Length - 4 );

        byte[] buffer = new byte[ msgLength ];

        stream.Position = 0;

        using ( var zipStream = new GZipStream( stream, CompressionMode.Decompress ) )
        {
            int totalRead = 0;
            int read;
            // Read can return fewer bytes than requested, so the loop continues until the buffer
            // is full or the stream ends.
            while ( totalRead < buffer.Length && ( read = zipStream.Read( buffer, totalRead, buffer.Length - totalRead ) ) > 0 )
            {
                totalRead += read;
            }
        }

        return Encoding.UTF8.GetString( buffer );
    }
}
