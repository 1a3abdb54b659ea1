using Evmeria.Core.Mvvm;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalvoDex.Mobile.Entity
{
    /// <summary>
    /// Representa la información que se muestra en el checkout en la UI de la app
    /// </summary>
    public class CheckoutInformationUI : BindableBase
    {
        /// <summary>
        /// Campo que almacena el valor del Id
        /// </summary>
        public Guid InternalId { get; set; }

        /// <summary>
        /// Campo que almacena el valor del referenceCustomerCode
        /// </summary>
        private string _distributorReferenceCode;

        /// <summary>
        /// Propiedad que obtiene o establece el valor del referenceCustomerCode
        /// </summary>
        public string DistributorReferenceCode
        {
            get { return _distributorReferenceCode; }
            set { if (value != null) SetProperty(ref _distributorReferenceCode, value); }
        }

        private string _title;

        /// <summary>
        /// Propiedad que obtiene o establece el valor del titulo.
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { if (value != null) SetProperty(ref _title, value); }
        }

        private bool _allowCoupon;
        /// <summary>
        /// Propiedad que obtiene o establece si permite el uso de cupones.
        /// </summary>
        public bool AllowCoupon
        {
            get { return _allowCoupon; }
            set { SetProperty(ref _allowCoupon, value); }
        }

        private bool _allowPositiveBalance;
        /// <summary>
        /// Propiedad que obtiene o establece si permite el uso de saldo a favor.
        /// </summary>
        public bool AllowPositiveBalance
        {
            get { return _allowPositiveBalance; }
            set { SetProperty(ref _allowPositiveBalance, value); }
        }

        private bool _allowBonusGift;
        /// <summary>
        /// Propiedad que obtiene o establece si permite el uso del bono regalo.
        /// </summary>
        public bool AllowBonusGift
        {
            get { return _allowBonusGift; }
            set { SetProperty(ref _allowBonusGift, value); }
        }

        private bool _allowDispatchScheduler;
        /// <summary>
        /// Propiedad que obtiene o establece si permite el uso de programación de fechas de envío.
        /// </summary>
        public bool AllowDispatchScheduler
        {
            get { return _allowDispatchScheduler; }
            set { SetProperty(ref _allowDispatchScheduler, value); }
        }

        /// <summary>
        /// Campo que almacena el valor de la ImagenUrl
        /// </summary>
        private string _imageUrl;

        /// <summary>
        /// Propiedad que obtiene o establece el valor de la ImagenUrl
        /// </summary>
        public string ImageUrl
        {
            get { return _imageUrl; }
            set { if (value != null) SetProperty(ref _imageUrl, value); }
        }

        private CustomerAddressInformationDTO _selectedAddress;
        /// <summary>
        /// Propiedad que obtiene o establece la dirección de envío seleccionada.
        /// </summary>
        public CustomerAddressInformationDTO SelectedAddress
        {
            get { return _selectedAddress; }
            set { if (value != null) SetProperty(ref _selectedAddress, value); }
        }

        private PaymentMethod _selectedPaymentMethod;
        /// <summary>
        /// Propiedad que obtiene o establece el método de pago seleccionado.
        /// </summary>
        public PaymentMethod SelectedPaymentMethod
        {
            get { return _selectedPaymentMethod; }
            set { SetProperty(ref _selectedPaymentMethod, value); }
        }
        public string SuccessUrl { get; set; }
        public string FailureUrl { get; set; }

        private string _paymentMethodToShow;
        /// <summary>
        /// Propiedad que obtiene o establece el valor a mostrarse del método de pago seleccionado.
        /// </summary>
        public string PaymentMethodToShow
        {
            get { return _paymentMethodToShow; }
            set { if (value != null) SetProperty(ref _paymentMethodToShow, value); }
        }

        private string _paymentMethodDescriptionToShow;
        /// <summary>
        /// Propiedad que obtiene o establece el valor de la descripción a mostrarse del método de pago seleccionado, si es que la tiene.
        /// </summary>
        public string PaymentMethodDescriptionToShow
        {
            get { return _paymentMethodDescriptionToShow; }
            set { if (value != null) SetProperty(ref _paymentMethodDescriptionToShow, value); }
        }

        private bool _showDescriptionPaymentMethod;
        /// <summary>
        /// Propiedad que obtiene o establece si se debe mostrar o no la descripción del método de pago.
        /// </summary>
        public bool ShowDescriptionPaymentMethod
        {
            get { return _showDescriptionPaymentMethod; }
            set { SetProperty(ref _showDescriptionPaymentMethod, value); }
        }

        private CreditCardUI _selectedCreditCard;
        /// <summary>
        /// Propiedad que obtiene o establece la tarjeta de pago seleccionada.
        /// </summary>
        public CreditCardUI SelectedCreditCard
        {
            get { return _selectedCreditCard; }
            set { SetProperty(ref _selectedCreditCard, value); }
        }

        private bool _refreshCheckout;
        /// <summary>
        /// Propiedad que obtiene o establece el Refrescar el checkout.
        /// </summary>
        public bool RefreshCheckout
        {
            get { return _refreshCheckout; }
            set { SetProperty(ref _refreshCheckout, value); }
        }
        private bool _disableChangePaymentMethod;
        /// <summary>
        /// Propiedad que obtiene o establece si puede o no no tener el cambio de método de pago.
        /// </summary>
        public bool DisableChangePaymentMethod
        {
            get { return _disableChangePaymentMethod; }
            set { SetProperty(ref _disableChangePaymentMethod, value); }
        }
        private OrderSchedulerDTO _selectedOrderScheduler;
        /// <summary>
        /// Propiedad que obtiene o establece el la programación de fechas acordada para el envío de la orden.
        /// </summary>
        public OrderSchedulerDTO SelectedOrderScheduler
        {
            get { return _selectedOrderScheduler; }
            set
            {
                if (value != null) { SetProperty(ref _selectedOrderScheduler, value); }
            }
        }

        private string _subTotalOrder;
        /// <summary>
        /// Propiedad que obtiene o establece el Subtotal de la orden a formatear.
        /// </summary>
        public string SubTotalOrder
        {
            get
            {
                return _subTotalOrder;
            }
            set
            {
                SetProperty(ref _subTotalOrder, value);
            }
        }

        private string _positiveBalance;
        /// <summary>
        /// Propiedad que obtiene o establece el saldo a favor aplicado a la orden a formatear.
        /// </summary>
        public string PositiveBalance
        {
            get { return _positiveBalance; }
            set { SetProperty(ref _positiveBalance, value); }
        }
        private bool _showPositiveBalance;
        /// <summary>
        /// Propiedad que obtiene o establece si se muestra o no el valor del saldo a favor en la orden.
        /// </summary>
        public bool ShowPositiveBalance
        {
            get { return _showPositiveBalance; }
            set { SetProperty(ref _showPositiveBalance, value); }
        }

        private string _giftBonusAmount;
        /// <summary>
        /// Propiedad que obtiene o establece el monto del bono regalo aplicado a la orden a formatear.
        /// </summary>
        public string GiftBonusAmount
        {
            get { return _giftBonusAmount; }
            set { SetProperty(ref _giftBonusAmount, value); }
        }
        private bool _showGiftBonusAmount;
        /// <summary>
        /// Propiedad que obtiene o establece si se muestra o no el valor del monto del bono regalo en la orden.
        /// </summary>
        public bool ShowGiftBonusAmount
        {
            get { return _showGiftBonusAmount; }
            set { SetProperty(ref _showGiftBonusAmount, value); }
        }

        private string _deliveryPrice;
        /// <summary>
        /// Propiedad que obtiene o establece el Costo del deliver a formatear
        /// </summary>
        public string DeliveryPrice
        {
            get
            {
                return _deliveryPrice;
            }
            set
            {
                SetProperty(ref _deliveryPrice, value);
            }
        }

        private string _markingValue;
        /// <summary>
        /// Propiedad que obtiene o establece el Costo por marcación a formatear.
        /// </summary>
        public string MarkingValue
        {
            get { return _markingValue; }
            set { SetProperty(ref _markingValue, value); }
        }
        private bool _showMarkingValue;
        /// <summary>
        /// Propiedad que obtiene o establece si se muestra o no el valor de la marcación en la orden.
        /// </summary>
        public bool ShowMarkingValue
        {
            get { return _showMarkingValue; }
            set { SetProperty(ref _showMarkingValue, value); }
        }

        private string _totalPromotionDiscount;
        /// <summary>
        /// Propiedad que obtiene o establece el Total promoción a formatear.
        /// </summary>
        public string TotalPromotionDiscount
        {
            get
            {
                return _totalPromotionDiscount;
            }
            set
            {
                SetProperty(ref _totalPromotionDiscount, value);
            }
        }
        private bool _showTotalPromotionDiscount;
        /// <summary>
        /// Propiedad que obtiene o establece si se muestra o no el valor del total de promociones aplicados a la orden.
        /// </summary>
        public bool ShowTotalPromotionDiscount
        {
            get { return _showTotalPromotionDiscount; }
            set { SetProperty(ref _showTotalPromotionDiscount, value); }
        }

        private string _earlyPaymentAmount;
        /// <summary>
        /// Propiedad que obtiene o establece el Monto del valor de Pronto pago a formatear.
        /// </summary>
        public string EarlyPaymentAmount
        {
            get
            {
                return _earlyPaymentAmount;
            }
            set
            {
                SetProperty(ref _earlyPaymentAmount, value);
            }
        }

        private bool _showEarlyPaymentAmount;
        /// <summary>
        /// Propiedad que obtiene o establece si se muestra o no el valor de Pronto Pago en la orden.
        /// </summary>
        public bool ShowEarlyPaymentAmount
        {
            get { return _showEarlyPaymentAmount; }
            set { SetProperty(ref _showEarlyPaymentAmount, value); }
        }

        private string _couponDiscountValue;
        /// <summary>
        /// Propiedad que obtiene o establece el valor del descuento aplicado del cupón a formatear.
        /// </summary>
        public string CouponDiscountValue
        {
            get { return _couponDiscountValue; }
            set { SetProperty(ref _couponDiscountValue, value); }
        }
        private bool _showCouponDiscountValue;
        /// <summary>
        /// Propiedad que obtiene o establece si se muestra o no el valor del descuento del cupón aplicado en la orden.
        /// </summary>
        public bool ShowCouponDiscountValue
        {
            get { return _showCouponDiscountValue; }
            set { SetProperty(ref _showCouponDiscountValue, value); }
        }

        private string _totalOrder;
        /// <summary>
        /// Propiedad que obtiene o establece el total neto de la orden a formatear.
        /// </summary>
        public string TotalOrder
        {
            get
            {
                return _totalOrder;
            }
            set
            {
                SetProperty(ref _totalOrder, value);
            }
        }

        private string _savingsShoppingClubAmount;
        /// <summary>
        /// Propiedad que obtiene o establece el valor del Ahorro del club de compras a formatear.
        /// </summary>
        public string SavingsShoppingClubAmount
        {
            get { return _savingsShoppingClubAmount; }
            set
            {
                SetProperty(ref _savingsShoppingClubAmount, value);
            }
        }
        private bool _showSavingsShoppingClubAmount;
        /// <summary>
        /// Propiedad que obtiene o establece si se muestra o no el valor de ahorro del club de compras.
        /// </summary>
        public bool ShowSavingsShoppingClubAmount
        {
            get { return _showSavingsShoppingClubAmount; }
            set { SetProperty(ref _showSavingsShoppingClubAmount, value); }
        }

        private string _totalDiscount;
        /// <summary>
        /// Propiedad que obtiene o establece el total de todos los descuentos aplicados a la orden a formatear.
        /// </summary>
        public string TotalDiscount
        {
            get { return _totalDiscount; }
            set { SetProperty(ref _totalDiscount, value); }
        }
        private bool _showTotalDiscount;
        /// <summary>
        /// Propiedad que obtiene o establece si se muestra o no el valor del total de descuentos en la orden.
        /// </summary>
        public bool ShowTotalDiscount
        {
            get { return _showTotalDiscount; }
            set { SetProperty(ref _showTotalDiscount, value); }
        }

        private decimal _totalOrderValue;
        /// <summary>
        /// Propiedad que obtiene o establece el valor del total de la orden sin formato.
        /// </summary>
        public decimal TotalOrderValue
        {
            get { return _totalOrderValue; }
            set
            {
                SetProperty(ref _totalOrderValue, value);
            }
        }

        private string _notes;
        /// <summary>
        /// Propiedad que obtiene o establece la nota en el checkout 
        /// </summary>
        public string Notes
        {
            get { return _notes; }
            set
            {
                SetProperty(ref _notes, value);
            }
        }
        public UserMessagesCollection UserMessages { get; set; } = new UserMessagesCollection();

        private string _deliveryMessage;
        /// <summary>
        /// Propiedad que obtiene o establece el mensaje de zonificación
        /// </summary>
        public string DeliveryMessage
        {
            get { return _deliveryMessage; }
            set
            {
                SetProperty(ref _deliveryMessage, value);
            }
        }
        private bool _minimunOrderAmountValidation;
        /// <summary>
        /// Propiedad que obtiene o establece si se cumple o no con el monto mínimo de la orden.
        /// </summary>
        public bool MinimunOrderAmountValidation
        {
            get { return _minimunOrderAmountValidation; }
            set
            {
                SetProperty(ref _minimunOrderAmountValidation, value);
            }
        }
        /// <summary>
        /// Propiedad que obtiene o establece el OrderSchedulers
        /// </summary>
        public ObservableList<OrderSchedulerDTO> OrderSchedulers { get; set; } = new ObservableList<OrderSchedulerDTO>();
        public decimal PositiveBalanceValue { get; set; }
        public decimal GiftBonusValue { get; set; }

        /// <summary>
        /// Propiedad que obtiene o establece el valor del identificador de la orden.
        /// </summary>
        public Guid OrderId { get; set; }

        /// <summary>
        /// Propiedad que obtiene o establece el valor del código de la orden.
        /// </summary>
        public long OrderCode { get; set; }
        public OrderStatus OrderStatus { get; set; }

        public string PaymentTransactionMessage { get; set; }
        public bool IsBankTransfer
        {
            get
            {
                if (SelectedPaymentMethod.PurchaseAvailablePaymentMethod.PaymentMethodType.Equals(PaymentMethodType.BankTransfer)
                    || SelectedPaymentMethod.PurchaseAvailablePaymentMethod.PaymentMethodType.Equals(PaymentMethodType.Baloto)
                    || SelectedPaymentMethod.PurchaseAvailablePaymentMethod.PaymentMethodType.Equals(PaymentMethodType.ManualBankTransfer)
                    || SelectedPaymentMethod.PurchaseAvailablePaymentMethod.PaymentMethodType.Equals(PaymentMethodType.ManualPSESplit))
                {
                    return true;
                }

                return false;
            }
        }
        public List<StoreItemCartCalculatedDTO> StoreItemCartCollection { get; set; }
        public decimal DeliveryPriceValue { get; set; }
        public decimal SubTotalValue { get; set; }
        public decimal TotalDiscountValue { get; set; }
        public int TotalItems
        {
            get
            {
                return StoreItemCartCollection.Sum(product => product.Quantity);
            }
        }
        public decimal CouponDiscount { get; set; }
        public decimal MarkingCost { get; set; }
        public decimal TotalProductsPrice { get; set; }
        public string TotalProductsPriceFormatted { get; set; }
        /// <summary>
        /// Campo que almacena el valor del identificador del cupón aplicado.
        /// </summary>
        public Guid? CouponId { get; set; }

        private string _couponDiscountCode;
        /// <summary>
        /// Propiedad que obtiene o establece el valor del código del cupon de descuento.
        /// </summary>
        public string CouponDiscountCode
        {
            get
            {
                return _couponDiscountCode;
            }
            set
            {
                SetProperty(ref _couponDiscountCode, value);
            }
        }

        private AvaliableCouponCollection _avaliableCoupons;
        /// <summary>
        /// Propiedad que obtiene o establece el valor de la coleccion de los cupones disponibles.
        /// </summary>
        public AvaliableCouponCollection AvaliableCoupons
        {
            get { return _avaliableCoupons; }
            set { SetProperty(ref _avaliableCoupons, value); }
        }

        private ExpiredCouponCollection _expiredCoupons;
        /// <summary>
        /// Propiedad que obtiene o establece el valor de la coleccion de los cupones expirados.
        /// </summary>
        public ExpiredCouponCollection ExpiredCoupons
        {
            get { return _expiredCoupons; }
            set { SetProperty(ref _expiredCoupons, value); }
        }

        private int _avaliableCouponsQuantity;
        /// <summary>
        /// Obtiene o establece la cantidad de cupones disponibles.
        /// </summary>
        public int AvaliableCouponsQuantity
        {
            get { return _avaliableCouponsQuantity; }
            set { SetProperty(ref _avaliableCouponsQuantity, value); }
        }

        private string _couponMessage;
        /// <summary>
        /// Propiedad que obtiene o establece el mensaje del cupón.
        /// </summary>
        public string CouponMessage
        {
            get { return _couponMessage; }
            set { SetProperty(ref _couponMessage, value); }
        }
    }
}
