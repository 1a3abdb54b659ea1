namespace Evmeria.Core.Shared;

/// <summary>
/// Named text values that go with an event.
/// </summary>
public class Parameters : Dictionary<string, string>
{
}
