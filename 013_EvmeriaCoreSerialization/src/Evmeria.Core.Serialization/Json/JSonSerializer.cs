/*
 * Converts objects to JSON strings and back with Newtonsoft.Json through one lazily created
 * instance whose settings object is static and shared. The TypeName and PrivateTypes setters
 * change that shared settings object, so each toggle affects every later call, and ResetSettings
 * puts defaults back. Serialize and both Deserialize methods hold the write lock, so those calls
 * run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Evmeria.Core.Serialization.JSon;

public class JSonSerializer : ISerializer<string>
{
    /// <summary>
    /// Static and filled in by the constructor, which the Lazy wrapper runs only once.
    /// </summary>
    private static JsonSerializerSettings? serializerSettings;
    private static readonly Lazy<JSonSerializer> SingletonInstance = new(() => new JSonSerializer());

    private readonly ReaderWriterLockSlim _readerWriterLockSlim;

    private JSonSerializer()
    {
        // Recursion support lets a thread that already holds the lock enter it again instead of
        // getting a LockRecursionException.
        _readerWriterLockSlim = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
        if (serializerSettings == null)
        {
            serializerSettings = CreateDefaultSettings();
        }
    }

    public static JSonSerializer Instance => SingletonInstance.Value;

    /// <summary>
    /// Read on each Serialize call to pick Formatting.Indented or Formatting.None.
    /// </summary>
    public bool Indented { get; set; }

    public bool TypeName
    {
        set
        {
            if (value)
            {
                // Auto writes a $type entry only when an object's runtime type differs from its
                // declared type.
                serializerSettings!.TypeNameHandling = TypeNameHandling.Auto;
                return;
            }

            serializerSettings!.TypeNameHandling = TypeNameHandling.None;
        }
    }

    public bool PrivateTypes
    {
        set
        {
            if (value)
            {
                serializerSettings!.ContractResolver = new PrivateContractResolver();
                return;
            }

            serializerSettings!.ContractResolver = null;
        }
    }

    /// <summary>
    ///     Serializes an object value and returns the JSON string.
    /// </summary>
    /// <param name="value">The value to serialize to JSON</param>
    public string? Serialize(object value)
    {
        _readerWriterLockSlim.EnterWriteLock();
        try
        {
            // A null value returns null without calling JsonConvert.
            if (value == null) return null;

            return JsonConvert.SerializeObject(value, Indented ? Formatting.Indented : Formatting.None,
                serializerSettings);
        }
        finally
        {
            _readerWriterLockSlim.ExitWriteLock();
        }
    }

    public T? Deserialize<T>(string json)
    {
        _readerWriterLockSlim.EnterWriteLock();
        try
        {
            // A null string yields default(T), such as null for a class or 0 for int.
            if (json == null) return default;
            return JsonConvert.DeserializeObject<T>(json, serializerSettings);
        }
        finally
        {
            _readerWriterLockSlim.ExitWriteLock();
        }
    }

    public object? Deserialize(string json, Type type)
    {
        _readerWriterLockSlim.EnterWriteLock();
        try
        {
            return JsonConvert.DeserializeObject(json, type, serializerSettings);
        }
        finally
        {
            _readerWriterLockSlim.ExitWriteLock();
        }
    }

    public void ResetSettings()
    {
        // These run outside the lock; the settings object is then swapped for a fresh default one.
        Indented = false;
        PrivateTypes = false;
        TypeName = false;
        serializerSettings = CreateDefaultSettings();
    }

    private static JsonSerializerSettings CreateDefaultSettings() => new()
    {
        PreserveReferencesHandling = PreserveReferencesHandling.Objects,
        ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        ContractResolver = new DefaultContractResolver()
    };
}

class PrivateContractResolver : DefaultContractResolver
{
    protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
    {
        // Collects every instance property and field, public or not, as a JSON member.
        var props = type
            .GetProperties(System.Reflection.BindingFlags.Instance
                           | System.Reflection.BindingFlags.NonPublic
                           | System.Reflection.BindingFlags.Public)
            .Select(p => CreateProperty(p, memberSerialization)).Union(type
                .GetFields(System.Reflection.BindingFlags.Instance
                           | System.Reflection.BindingFlags.Public
                           | System.Reflection.BindingFlags.NonPublic)
                .Select(f => CreateProperty(f, memberSerialization))).ToList();
        props.ForEach(p =>
        {
            // Forcing both flags lets private setters and non-public fields take part in
            // serializing and deserializing.
            p.Writable = true;
            p.Readable = true;
        });
        return props;
    }
}
