/*
 * List of BranchOffice that can start empty or copy an existing sequence.
 */
using System.Collections.Generic;

namespace Evmeria.Core.Api
{
    public class BranchOfficeCollection : List<BranchOffice>
    {
        public BranchOfficeCollection()
        {

        }
        public BranchOfficeCollection(IEnumerable<BranchOffice> collection) : base(collection)
        {
        }
    }
}
