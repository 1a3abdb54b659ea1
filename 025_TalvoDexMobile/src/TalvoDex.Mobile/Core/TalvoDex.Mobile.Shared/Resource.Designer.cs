using Android.Runtime;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Graphics;
using Java.Lang;

namespace TalvoDex.Mobile.Shared {
    public class Resource : _Microsoft.Android.Resource.Designer.Resource {
        public Resource() {

        }

    }


}
