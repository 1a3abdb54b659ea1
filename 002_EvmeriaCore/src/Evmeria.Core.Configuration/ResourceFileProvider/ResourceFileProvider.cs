/*
 * A file provider over the manifest resources of the assembly that defines the given type. It
 * hands out per-path file entries, an always-empty directory listing and a change token that never
 * fires.
 */
using System;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Primitives;


namespace Evmeria.Core.Configuration
{
    public class ResourceFileProvider : IFileProvider
    {
        private readonly Type _sourceType;

        public ResourceFileProvider(Type sourceType)
        {
            _sourceType = sourceType;
        }

        /// <summary>
        /// The subpath is passed on unchanged and is not checked here, so a missing resource shows
        /// up only through Exists or a failed read.
        /// </summary>
        public IFileInfo GetFileInfo(string subpath)
        {
            return new ResourceFileInfo(subpath, _sourceType);
        }

        public IDirectoryContents GetDirectoryContents(string subpath)
        {
            return new ResourceDirectoryContents();
        }

        public IChangeToken Watch(string filter)
        {
            return new ResourceChangeToken();
        }
    }
}
