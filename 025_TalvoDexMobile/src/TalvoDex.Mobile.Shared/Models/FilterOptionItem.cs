/*
 * Holds an image path, a description and a selection flag for one filter option; its setters
 * assign the fields directly and raise no change notifications.
 */
using Evmeria.Core.Mvvm;

namespace TalvoDex.Mobile.Shared.Models
{
    public class FilterOptionItem : BindableBase
    {
        private string _imageSource;
        private string _description;

        public string ImageSource
        {
            get { return _imageSource; }
            set { _imageSource = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public bool IsSelected { get; set; }
    }
}
