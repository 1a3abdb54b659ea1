/*
 * Supplies operation name strings for several feature groups, each nested class pairing a constant
 * GroupName with read-only properties that pass that group name and the property's own name to
 * OperationHelper.GetOperationName. The properties are computed on every read rather than stored,
 * so each access calls the helper again. Because nameof supplies the second argument, renaming a
 * property also changes the operation name it produces, which would break any lookup keyed on the
 * old name. The differing property syntaxes (expression body, get with arrow, get with return) all
 * behave the same.
 */
using Evmeria.Core.Shared.Helpers;
using System;

namespace OnlinePayments.Core.Shared
{
    public static class OperationNames
    {
        public static class DaviviendaDocumentType
        {
            #region Public Properties

            /// <summary>
            /// Const and shared by every property in this class; changing it changes every
            /// operation name the class yields.
            /// </summary>
            public const String GroupName = "DaviviendaDocumentType";
            public static String Get => OperationHelper.GetOperationName(GroupName, nameof(Get));
            public static String GetAll => OperationHelper.GetOperationName(GroupName, nameof(GetAll));

            #endregion
        }

        public static class Management
        {
            #region Public Properties

            public const String GroupName = "Management";
            public static String GetTransactions => OperationHelper.GetOperationName(GroupName, nameof(GetTransactions));
            /// <summary>
            /// The block getter with an arrow body behaves the same as the expression-bodied
            /// properties around it; only the syntax differs.
            /// </summary>
            public static String CreateTransaction { get => OperationHelper.GetOperationName(GroupName, nameof(CreateTransaction)); }
            public static String GetTransactionByKey => OperationHelper.GetOperationName(GroupName, nameof(GetTransactionByKey));

            #endregion

        }
        public static class PaymentMethod
        {
            #region Public Properties

            /// <summary>
            /// Five operations share this group name; each pairs it with its own property name,
            /// such as GetAllActives or GetByCode.
            /// </summary>
            public const String GroupName = "PaymentMethod";
            public static String Get => OperationHelper.GetOperationName(GroupName, nameof(Get));
            public static String GetAll => OperationHelper.GetOperationName(GroupName, nameof(GetAll));
            public static String GetAllActives => OperationHelper.GetOperationName(GroupName, nameof(GetAllActives));
            public static String GetByCode => OperationHelper.GetOperationName(GroupName, nameof(GetByCode));
            public static String GetById => OperationHelper.GetOperationName(GroupName, nameof(GetById));

            #endregion
        }

        public static class Payments
        {
            #region Public Properties

            public const String GroupName = "Payments";
            /// <summary>
            /// The full getter with a return statement is equivalent to the arrow forms below; all
            /// yield GetOperationName(GroupName, nameof(...)).
            /// </summary>
            public static String WebCheckoutPayment { get { return OperationHelper.GetOperationName(GroupName, nameof(WebCheckoutPayment)); } }
            public static String CreditCardPayment{ get => OperationHelper.GetOperationName(GroupName, nameof(CreditCardPayment));}
            public static String DeleteCreditCard { get => OperationHelper.GetOperationName(GroupName, nameof(DeleteCreditCard));}
            public static String GetCreditCardCollection { get => OperationHelper.GetOperationName(GroupName, nameof(GetCreditCardCollection));}
            public static String CreateTokenizedCard { get => OperationHelper.GetOperationName(GroupName, nameof(CreateTokenizedCard));}
            public static String GetBancolombiaTransferPaymentUrl { get => OperationHelper.GetOperationName(GroupName, nameof(GetBancolombiaTransferPaymentUrl));}
            public static String GetNequiPaymentUrl { get => OperationHelper.GetOperationName(GroupName, nameof(GetNequiPaymentUrl));}
            public static String GetDaviplataPaymentUrl { get => OperationHelper.GetOperationName(GroupName, nameof(GetDaviplataPaymentUrl));}
            public static String BancolombiaTransferPayment { get => OperationHelper.GetOperationName(GroupName, nameof(BancolombiaTransferPayment));}
            public static String NequiPayment { get => OperationHelper.GetOperationName(GroupName, nameof(NequiPayment));}
            public static String DaviplataPayment { get => OperationHelper.GetOperationName(GroupName, nameof(DaviplataPayment));}
            public static String DaviplataPaymentConfirmation { get => OperationHelper.GetOperationName(GroupName, nameof(DaviplataPaymentConfirmation));}

            #endregion
        }


        public static class Transactions
        {
            #region Public Properties

            public const String GroupName = "Payments";
            public static String TransactionConfirmation => OperationHelper.GetOperationName(GroupName, nameof(TransactionConfirmation));
            public static String LeaveTransaction => OperationHelper.GetOperationName(GroupName, nameof(LeaveTransaction));
    
            #endregion
        }

        public static class TransactionSecureInfo
        {
            #region Public Properties

            public const String GroupName = "TransactionSecureInfo";
            /// <summary>
            /// Reuses the Get and GetAll property names seen in DaviviendaDocumentType; the two
            /// differ only in the GroupName passed to the helper.
            /// </summary>
            public static String Get => OperationHelper.GetOperationName(GroupName, nameof(Get));
            public static String GetAll => OperationHelper.GetOperationName(GroupName, nameof(GetAll));
            public static String GetByKey => OperationHelper.GetOperationName(GroupName, nameof(GetByKey));

            #endregion
        }

       
    }
}
