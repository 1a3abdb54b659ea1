/*
 * Bindable card for a product related to a suggested promotion, with image path and background
 * colours.
 */
using Evmeria.Core.Mvvm;

namespace TalvoDex.Core.DTO
{
    public class PromotionRelatedProductStoreCardDTO : BindableBase
    {
        public string ImageFullPath { get; set; }
        public PromotionRelatedProductStoreInformationDTO PromotionRelatedProductStoreInformation { get; set; }
        /// <summary>
        /// Forwards to PromotionRelatedProductStoreInformation, which must be set before access;
        /// the setter always requests change notification.
        /// </summary>
        public bool InFavoriteList
        {
            get => PromotionRelatedProductStoreInformation.InFavoriteList;
            set
            {
                PromotionRelatedProductStoreInformation.InFavoriteList = value;
                OnPropertyChanged();
            }
        }
        public string BackgroundColorHexMobile { get; set; }
        public string BackgroundColorHexWeb { get; set; }
    }
}
