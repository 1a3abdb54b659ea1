using System;
using System.Collections.Generic;
using System.Linq;

namespace TalvoDex.Core.DTO
{
    public class BranchOfficeCollectionDTO: List<BranchOfficeDTO>
    {
        #region Public constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="BranchOfficeCollectionDTO"/> class.
        /// </summary>
        public BranchOfficeCollectionDTO()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BranchOfficeCollectionDTO" /> class that contains elements copied from the specified collection and has sufficient capacity to accommodate the number of elements copied.
        /// </summary>
        /// <param name="collection">The collection whose elements are copied to the new list.</param>
        /// <exception cref="System.ArgumentNullException"><c>collection</c> is <c>null</c>.</exception>
        public BranchOfficeCollectionDTO(IEnumerable<BranchOfficeDTO> collection) : base(collection)
        {
        }
        #endregion
    }
}
