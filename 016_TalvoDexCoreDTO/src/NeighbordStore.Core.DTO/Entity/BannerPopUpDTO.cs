/*
 * Describes a banner or pop-up image with its image version and extension, display order, section
 * and button flags, an optional date window and optional navigation targets.
 */
using System;

namespace TalvoDex.Core.DTO.Entity
{
    public class BannerPopUpDTO
    {
        public Guid Id { get; set; }
        public string ImageVersion { get; set; }
        public string ImageExtension { get; set; }
        /// <summary>
        /// Ordinal is a short, so it can hold values up to 32767.
        /// </summary>
        public short Ordinal { get; set; }
        public bool HideShoppingButton { get; set; }
        public bool ShowInPromotionSection { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Both dates are nullable, so either end of the display window can be left open.
        /// </summary>
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string Style { get; set; }
        public bool ShowInHaveALookSection { get; set; }
        /// <summary>
        /// The department, category, product and generic navigation ids are each nullable and can
        /// be set independently of each other.
        /// </summary>
        public Guid? NavigationDepartmentId { get; set; }
        public Guid? NavigationCategoryId { get; set; }
        public Guid? NavigationProductId { get; set; }
        public bool IsDeleted { get; set; }
        public Guid? NavigationId { get; set; }
        public string NavigationType { get; set; }
    }
}
