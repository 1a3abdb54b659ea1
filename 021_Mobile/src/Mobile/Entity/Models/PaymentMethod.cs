/*
 * Pairs an available purchase payment method DTO with a bindable selection flag, and gives a plain
 * list type to hold such entries.
 */
using Evmeria.Core.Mvvm;
using TalvoDex.Core.DTO.Entity;
using System.Collections.Generic;


namespace TalvoDex.Mobile.Entity
{
    public class PaymentMethod : BindableBase
    {
        private bool _isSelected;
        /// <summary>
        /// This has no SetProperty call, so replacing the DTO raises no change notification.
        /// </summary>
        public PurchaseAvailablePaymentMethodDTO PurchaseAvailablePaymentMethod { get; set; }

        public bool IsSelected 
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value); }
        }
    }

    public class PaymentMethods : List<PaymentMethod>
    {
        public PaymentMethods()
        {
        }
    }
}
