/*
 * Presents one manifest resource of the assembly that defines a given type as an IFileInfo. The
 * path is used verbatim as the resource name, and it is resolved on each call rather than cached.
 */
using Microsoft.Extensions.FileProviders;
using System;
using System.IO;
using System.Reflection;


namespace Evmeria.Core.Configuration
{
    public class ResourceFileInfo : IFileInfo
    {
        private readonly Type _assemblyType;
        private readonly string _effectivePath;

        public ResourceFileInfo(string path, Type assemblyType)
        {
            _assemblyType = assemblyType;
            _effectivePath = path;
            Name = Path.GetFileName(path);
        }

        public Stream CreateReadStream()
        {
            return GetAssembly().GetManifestResourceStream(_effectivePath);
        }

        /// <summary>
        /// Exact, case-sensitive match against the assembly's resource names.
        /// </summary>
        public bool Exists => (Array.IndexOf(GetAssembly().GetManifestResourceNames(), _effectivePath) > -1);
        /// <summary>
        /// Opens a new resource stream on every read just to get its length.
        /// </summary>
        public long Length => (CreateReadStream()).Length;
        /// <summary>
        /// It is never assigned, so it stays null and no physical file backs this entry.
        /// </summary>
        public string PhysicalPath { get; }
        public string Name { get; }
        /// <summary>
        /// Reports the current time, so the value changes on every read.
        /// </summary>
        public DateTimeOffset LastModified => DateTimeOffset.Now;

        public bool IsDirectory => false;

        private Assembly GetAssembly()
        {
            return _assemblyType.GetTypeInfo().Assembly;
        }
    }
}
