/*
 * Wraps a CategoriesNavigationInformation value as a messenger message whose Value property
 * carries it.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace TalvoDex.Mobile.Entity
{
    public class CategoriesNavigationInformationMessage : ValueChangedMessage<CategoriesNavigationInformation>
    {
        public CategoriesNavigationInformationMessage(CategoriesNavigationInformation value) : base(value) { }
    }
}
