/*
 * A dictionary of named values with self-validation and typed value lookup.
 */
using System.Collections.Generic;

namespace Evmeria.Core.Shared;

public interface IEvidence : IDictionary<string, object>
{
    (bool IsValid, string Message) IsValid();
    TValue? GetValue<TValue>(string key);
}
