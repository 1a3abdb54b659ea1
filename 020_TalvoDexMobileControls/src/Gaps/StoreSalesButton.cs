namespace TalvoDex.Mobile.Controls;

/// <summary>Gap (missing from the first commit; NotificationsView's rows are one): the frame of a tappable row.</summary>
public class StoreSalesButton : ContentView
{
}
