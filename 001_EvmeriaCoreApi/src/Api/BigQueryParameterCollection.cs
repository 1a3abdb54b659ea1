using System.Collections.Generic;

namespace Evmeria.Core.Api
{
    /// <summary>
    /// Each <see cref="BigQueryParameterCollection"/> is an array of <see cref="BigQueryParameter"/>.
    /// </summary>
    public class BigQueryParameterCollection : List<BigQueryParameter>
    {
        #region Constructor(s)

        /// <summary>
        /// Initializes a new instance of the <see cref="BigQueryParameterCollection"/> class that is empty and has the default
        /// initial capacity.
        /// </summary>
        public BigQueryParameterCollection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BigQueryParameterCollection"/> class that contains elements copied from the
        /// specified collection and has sufficient capacity to accommodate the number of elements copied.
        /// </summary>
        /// <param name="collection">The collection whose elements are copied to the new list.</param>
        public BigQueryParameterCollection(IEnumerable<BigQueryParameter> collection) : base(collection)
        {
        }

        #endregion Constructor(s)
    }
}
