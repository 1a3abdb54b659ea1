/*
 * String-valued message whose type alone separates it from the other messenger messages.
 */
namespace TalvoDex.Mobile.Entity
{
    public class DeepLinkCloseSessionMessage : WeakReferenceMessengerMessages
    {
        public DeepLinkCloseSessionMessage(string value) : base(value) { }
    }
}
