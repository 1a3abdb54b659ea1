/*
 * Turns objects into byte arrays and back with BinaryFormatter, through one lazily created shared
 * instance. Both methods take the same write lock, so only one serialize or deserialize call runs
 * at a time on that instance. Each call builds its own formatter and memory stream.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;

namespace Evmeria.Core.Serialization.Byte;

/// <summary>
///     Obsolete
/// </summary>
[Obsolete("Do not use this method since is being removed in net8")]
public class ByteArraySerializer : ISerializer<byte[]>
{
    /// <summary>
    /// Lazy&lt;T&gt; creates the instance on the first read of Instance, and its default
    /// thread-safety mode means only one instance is ever built.
    /// </summary>
    private static readonly Lazy<ByteArraySerializer> SingletonInstance = new(() => new ByteArraySerializer());

    private readonly ReaderWriterLockSlim _readerWriterLockSlim;

    private ByteArraySerializer()
    {
        _readerWriterLockSlim = new ReaderWriterLockSlim();
    }

    public static ByteArraySerializer Instance => SingletonInstance.Value;

    public TDeserialize? Deserialize<TDeserialize>(byte[] value)
    {
        // A write lock is exclusive, and the finally block releases it on every path, including
        // the early null return and any exception from the formatter.
        _readerWriterLockSlim.EnterWriteLock();
        try
        {
            // Null input yields default(TDeserialize): null for reference types and a zero value
            // for value types.
            if (value == null) return default;
            using (var stream = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                stream.Write(value, 0, value.Length);
                // The stream must be rewound after writing, or Deserialize would start reading at
                // the end and find no data.
                stream.Seek(0, SeekOrigin.Begin);
                return (TDeserialize)formatter.Deserialize(stream);
            }
        }
        finally
        {
            _readerWriterLockSlim.ExitWriteLock();
        }
    }

    public byte[]? Serialize(object value)
    {
        _readerWriterLockSlim.EnterWriteLock();
        try
        {
            if (value == null) return null;
            var binaryFormatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                binaryFormatter.Serialize(stream, value);

                return stream.ToArray();
            }
        }
        finally
        {
            _readerWriterLockSlim.ExitWriteLock();
        }
    }
}
