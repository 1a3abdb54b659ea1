/*
 * Cloud blob evidence request stored as a Container. FileName and Stream are entries under their
 * property names, so each reads null when unset. Subclasses name the provider and validate
 * themselves.
 */
using Evmeria.Core.Shared;
using Evmeria.Core.Shared.Enums;

namespace Evmeria.Core.Api
{
    public abstract class CloudBlobStorageEvidenceRequestBase : Container
    {
        public string FileName { get => GetValue<string>(nameof(FileName)); set => this[nameof(FileName)] = value; }

        public Stream Stream { get => GetValue<Stream>(nameof(Stream)); set => this[nameof(Stream)] = value; }

        public abstract CloudProviderType CloudProvider { get; }

        public abstract (bool success, string error) IsValid();
    }
}
