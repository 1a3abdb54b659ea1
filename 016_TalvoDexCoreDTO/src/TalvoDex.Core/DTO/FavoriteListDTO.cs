/*
 * Favorite list with a name, a schedule (start, end, frequency and an enabled flag) and its
 * products. The constructor sets Products to an empty array, so enumerating it works before any
 * assignment.
 */
using System;
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class FavoriteListDTO
    {
        public FavoriteListDTO()
        {
            Products = Array.Empty<UIStoreCartProductInformationFavoriteListDTO>();
        }
        
        public Guid Id { get; set; }

        public string Name { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public int Frequency { get; set; }

        public bool EnabledSchedule { get; set; }

        public IEnumerable<UIStoreCartProductInformationFavoriteListDTO> Products { get; set; }

        /// <summary>
        /// Formats with the current culture, so "/" becomes that culture's date separator. H is the
        /// 24-hour hour and tt adds the AM/PM designator, so a time of 2:05 PM renders its time
        /// part as "14:05 PM".
        /// </summary>
        public string StartDateString => StartDate.ToString("MM/dd/yyyy H:mm tt");

        public string EndDateString => EndDate.ToString("MM/dd/yyyy H:mm tt");
    }
}
