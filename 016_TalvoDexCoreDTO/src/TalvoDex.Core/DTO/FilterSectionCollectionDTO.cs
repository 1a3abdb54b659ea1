/*
 * Named List of filter sections, used to nest sections under a FilterItemDTO.
 */
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
	public class FilterSectionCollectionDTO : List<FilterSectionDTO>
	{

	}
}
