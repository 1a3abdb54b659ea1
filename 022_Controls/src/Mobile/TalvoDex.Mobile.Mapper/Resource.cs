/*
 * Exposes the inherited Android designer Resource members under this namespace, adding none.
 */
namespace TalvoDex.Mobile.Mapper
{
	public class Resource : global::_Microsoft.Android.Resource.Designer.Resource
	{
	}
}
