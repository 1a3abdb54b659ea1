using System.Collections.Generic;

namespace Evmeria.Core.Shared;

public interface IEvidence : IDictionary<string, object>
{
    (bool IsSuccessful, string Message) IsValid();
    TValue GetValue<TValue>(string key);
}
