/*
 * String-valued message whose type alone separates it from the other messenger messages.
 */
namespace TalvoDex.Mobile.Entity
{
    public class LoadCartCloseSessionMessage : WeakReferenceMessengerMessages
    {
        public LoadCartCloseSessionMessage(string value) : base(value) { }
    }
}
