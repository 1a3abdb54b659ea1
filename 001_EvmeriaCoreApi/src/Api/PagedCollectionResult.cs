using System.Collections;
using System.Collections.Generic;

namespace Evmeria.Core.Api
{
    public class PagedCollectionResult<TCollection> : PagedResultBase where TCollection : IList, new()
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PagedCollectionResult{TCollection}"/> class.
        /// </summary>
        public PagedCollectionResult()
        {
            Results = new TCollection();
        }
        public TCollection Results { get; set; }
    }
}
