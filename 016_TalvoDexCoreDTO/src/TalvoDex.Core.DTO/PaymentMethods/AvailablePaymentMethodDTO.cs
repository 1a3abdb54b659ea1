using System;

namespace TalvoDex.Core.DTO
{

    public class AvailablePaymentMethodDTO
    {
        #region Public properties
        /// <summary>
        /// Gets or sets the identifier of the available payment method
        /// </summary>
        public Guid Id { get; set; }
        public Guid? PaymentMethodId { get; set; }

        /// <summary>
        /// Gets or sets the name
        /// </summary>
        public String Name { get; set; }
        /// <summary>
        /// Gets or sets the internal code
        /// </summary>
        public String InternalCode { get; set; }

        /// <summary>
        /// Gets or sets the activeInMobile
        /// </summary>
        public Boolean ActiveInMobile { get; set; }

        /// <summary>
        /// Gets or sets the ActiveInWeb
        /// </summary>
        public Boolean ActiveInWeb { get; set; }

        /// <summary>
        /// Gets or sets the sort
        /// </summary>
        public int Sort { get; set; }

        /// <summary>
        /// Gets or sets the value indicating if the payment method is deleted
        /// </summary>
        public Boolean IsDeleted { get; set; }

        /// <summary>
        /// Gets or sets the icon path
        /// </summary>
        public String IconPath { get; set; }

        /// <summary>
        /// Gets or sets the image path
        /// </summary>
        public String ImagePath { get; set; }

        /// <summary>
        /// Gets or sets the modified at
        /// </summary>
        public DateTime? ModifiedAt { get; set; }

        /// <summary>
        /// Gets or sets the created at
        /// </summary>
        public DateTime? CreatedAt { get; set; }

        /// <summary>
        /// Gets or sets the created by
        /// </summary>
        public String CreatedBy { get; set; }

        /// <summary>
        /// Gets or sets the modified by
        /// </summary>
        public String ModifiedBy { get; set; }
        #endregion Public properties
    }
}
