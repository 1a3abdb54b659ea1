using System.Collections.Generic;
using TalvoDex.Core.DTO.Entity;

namespace TalvoDex.Core.DTO
{
    public class AgreementCodeCollectionDTO : List<AgreementCodeDTO>
    {
        #region Public constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="AgreementCodeCollectionDTO"/> class.
        /// </summary>
        public AgreementCodeCollectionDTO()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AgreementCodeCollectionDTO"/> class that contains elements copied from the specified collection and has sufficient capacity to accommodate the number of elements copied.
        /// </summary>
        /// <param name="collection">The collection whose elements are copied to the new list.</param>
        /// <exception cref="System.ArgumentNullException"><c>collection</c> is <c>null</c>.</exception>
        public AgreementCodeCollectionDTO(IEnumerable<AgreementCodeDTO> collection) : base(collection)
        {
        }
        #endregion
    }
}
