/*
 * Bindable product card for display, pairing product information with an image path, navigation
 * targets, sold-out details and background colours for mobile and web.
 */
using Evmeria.Core.Mvvm;
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class ProductCardDTO : BindableBase
    {
        public string ImageFullPath { get; set; }        
        public List<CardNavigationInformationDTO> CardNavigationInformationList { get; set; } = new List<CardNavigationInformationDTO>();
        public CardNavigationInformationDTO NavigationInformation { get; set; }    
        public ProductInformationDTO ProductInformation { get; set; }
        /// <summary>
        /// Reads and writes straight through to ProductInformation, which must be set first or
        /// access throws NullReferenceException; the setter then requests change notification for
        /// InFavoriteList.
        /// </summary>
        public bool InFavoriteList 
        {
            get => ProductInformation.InFavoriteList;
            set
            {
                ProductInformation.InFavoriteList = value ;
                OnPropertyChanged();
            }       
        }
        public SoldOutInformationDTO SoldOutInformation { get; set; }                                 
        public bool HasSoldOutInformation => SoldOutInformation != null;
        public string BackgroundColorHexMobile { get; set; }
        public string BackgroundColorHexWeb { get; set; }
    }
}
