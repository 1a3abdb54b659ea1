namespace TalvoDex.Mobile.Controls;

/// <summary>
/// Gap (missing from the first commit): the messages that the backend sent with a cart or a kit (ShoppingCartView,
/// KitProductView), shown as a list of the binding context's UserMessages.
/// </summary>
public class UserMessagesControl : ContentView
{
    public UserMessagesControl()
    {
        var list = new CollectionView();
        list.SetBinding(ItemsView.ItemsSourceProperty, "UserMessages");
        list.ItemTemplate = new DataTemplate(() =>
        {
            var message = new Label();
            message.SetBinding(Label.TextProperty, "Message");
            return message;
        });
        Content = list;
    }
}
