using System.Collections.Generic;
using Evmeria.Core.Shared.Enums;

namespace Evmeria.Core.Api
{
    /// <summary>
    /// Provides a typed pattern of a Paged Result.
    /// </summary>
    public class PagedResult<TEntity> : PagedResultBase where TEntity : class
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PagedResult{TEntity}"/> class.
        /// </summary>
        public PagedResult()
        {
            Results = new List<TEntity>();
        }
        /// <summary>
        /// Gets or sets the results.
        /// </summary>
        /// <value>
        /// The results.
        /// </value>
        public IList<TEntity> Results { get; set; }

    }
}
