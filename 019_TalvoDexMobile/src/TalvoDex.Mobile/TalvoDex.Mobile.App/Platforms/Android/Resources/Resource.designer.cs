#pragma warning disable 1591

namespace TalvoDex.Mobile.App {
	
	
	/// <summary>
	///  This should not have any public constants
	/// </summary>
	public class Resource : global::_Microsoft.Android.Resource.Designer.ResourceConstant {
	}
}
#pragma warning restore 1591
