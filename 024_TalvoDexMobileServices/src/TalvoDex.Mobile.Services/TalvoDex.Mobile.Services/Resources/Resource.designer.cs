#pragma warning disable 1591

namespace TalvoDex.Mobile.Services {
	
	public class Resource : global::_Microsoft.Android.Resource.Designer.Resource {
		
		public Resource() {
		}
	}
}
