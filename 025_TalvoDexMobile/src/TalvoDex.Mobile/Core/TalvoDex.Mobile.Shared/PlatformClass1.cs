/*
 * Declares an empty public class whose constructor does nothing.
 */
namespace TalvoDex.Mobile.Shared {

    public class PlatformClass1 {
        public PlatformClass1() {

        }
    }

}
