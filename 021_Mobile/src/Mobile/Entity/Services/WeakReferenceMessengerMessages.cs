/*
 * Base for string-valued messenger messages; the subclasses differ only by type, which is what
 * recipients register for.
 */
namespace TalvoDex.Mobile.Entity
{
    public class WeakReferenceMessengerMessages : CommunityToolkit.Mvvm.Messaging.Messages.ValueChangedMessage<string>
    {
        public WeakReferenceMessengerMessages(string value): base(value) { }        
    }
}
