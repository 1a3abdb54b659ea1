/*
 * A directory listing that is always empty.
 */
using Microsoft.Extensions.FileProviders;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Evmeria.Core.Configuration
{
    /// <summary>
    /// Returned for every subpath, so no resource can be listed as a directory entry.
    /// </summary>
    public class ResourceDirectoryContents : IDirectoryContents
    {
        public IEnumerator<IFileInfo> GetEnumerator()
        {
            return Enumerable.Empty<IFileInfo>().GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// It has no setter or initializer, so it is always false.
        /// </summary>
        public bool Exists { get; }
    }
}
