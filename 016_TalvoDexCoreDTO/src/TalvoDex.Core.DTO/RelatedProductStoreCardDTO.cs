/*
 * Bindable card for a related product, with image path, product information and colours for mobile
 * and web.
 */
using Evmeria.Core.Mvvm;

namespace TalvoDex.Core.DTO
{    
    public class RelatedProductStoreCardDTO : BindableBase
    {        
        public string ImageFullPath { get; set; }
        public RelatedProductStoreInformationDTO RelatedProductStoreInformation { get; set; }
        /// <summary>
        /// Delegates to RelatedProductStoreInformation, which must be non-null; setting it requests
        /// a change notification.
        /// </summary>
        public bool InFavoriteList
        {
            get => RelatedProductStoreInformation.InFavoriteList;
            set
            {
                RelatedProductStoreInformation.InFavoriteList = value;
                OnPropertyChanged();
            }
        }
        public string BackgroundColorHexMobile { get; set; }
        public string BackgroundColorHexWeb { get; set; }
    }
}
