/*
 * Named List of MarkingDTO, created empty or by copying a sequence. List's copying constructor
 * throws when that sequence is null.
 */
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class MarkingCollectionDTO : List<MarkingDTO>
	{
		#region Constructors
		public MarkingCollectionDTO()
		{
		}

		public MarkingCollectionDTO(IEnumerable<MarkingDTO> collection) : base(collection)
		{
		}
		#endregion
	}
}
