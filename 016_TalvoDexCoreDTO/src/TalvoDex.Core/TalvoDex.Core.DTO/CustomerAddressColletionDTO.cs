/*
 * List of CustomerAddressDTO with an empty constructor and one that copies items from a sequence.
 */
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class CustomerAddressColletionDTO : List<CustomerAddressDTO>
    {
        public CustomerAddressColletionDTO()
        {
        }

        /// <summary>
        /// Delegates to the copying constructor of List, which throws ArgumentNullException when
        /// the sequence is null.
        /// </summary>
        public CustomerAddressColletionDTO(IEnumerable<CustomerAddressDTO> collection) : base(collection)
        {
        }
    }
}
