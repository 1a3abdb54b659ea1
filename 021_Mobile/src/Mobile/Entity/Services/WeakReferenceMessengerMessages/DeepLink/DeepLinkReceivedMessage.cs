/*
 * String-valued message whose type alone separates it from the other messenger messages.
 */
namespace TalvoDex.Mobile.Entity
{
    public class DeepLinkReceivedMessage : WeakReferenceMessengerMessages
    {
        public DeepLinkReceivedMessage(string  value) : base(value) { }
    }
}
