namespace Evmeria.Core.Shared;

/// <summary>
/// A dictionary of named values of any type, read back typed.
/// </summary>
public class Container<TKey> : Dictionary<TKey, object>
{
    public Container() { }

    public Container(IDictionary<TKey, object> dictionary) : base(dictionary) { }

    public TValue? GetValue<TValue>(TKey key) => GetValue<TValue>(key, default!);

    public TValue GetValue<TValue>(TKey key, TValue defaultValue)
        => TryGetValue(key, out var value) && value is TValue typed ? typed : defaultValue;
}

public class Container : Container<string>
{
    public Container() { }

    public Container(IDictionary<string, object> dictionary) : base(dictionary) { }
}
