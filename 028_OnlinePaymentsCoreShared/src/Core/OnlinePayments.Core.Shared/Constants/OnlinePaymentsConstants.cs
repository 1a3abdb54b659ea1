/*
 * Groups string and character constants used across the payment code into nested static classes by
 * concern: a date pattern, extra-parameter keys for two providers, card brand names, transaction
 * status details, and event, parameter and payment-method keys for one provider. Being const, each
 * value is copied into any assembly that uses it when that assembly compiles, so changing one
 * needs those callers rebuilt.
 */
using System;
namespace OnlinePayments.Core.Shared
{
    public static class Constants
     {
        public static class DateFormats
        {
           /// <summary>
           /// Gives eight digits with no separators, year first, so the text sorts in date order.
           /// </summary>
           public const String DateIntFormat = "yyyyMMdd";
        }

        public static class Davivienda
        {
            public static class ExtraParams
            {
                public const String TransactionId = "TransactionId";
                public const String Otp = "Otp";
            }
        }
        public static class EPayCo
        {
            public static class Card
            {
                public const String AMERICAN_EXPRESS = "American Express";
                public const String DISCOVER = "Discover";
                public const String JCB = "JCB";
                public const String DINERS_CLUB = "Diners Club";
                public const String VISA = "Visa";
                public const String MASTERCARD = "MasterCard";
                public const String UNKNOWN = "Unknown";
            }
        }
        public static class Transaction
        {
            public const Char SYSTEMCONFIRMATIONURLSPLIT = '|';

            /// <summary>
            /// Estados de transacción retornados desde WSO e insertados en BD.
            /// </summary>
            public static class StatusDetail
            {
                /// <summary>
                /// Each value other than INVALIDSTOKEN matches the description text of a
                /// TransactionStatus member, for example SUCCESSFUL with TCS and ERROR with TCE;
                /// keep the two in step when editing either.
                /// </summary>
                public const String INVALIDSTOKEN = "INVALID STOKEN";
                public const String DUPLICATED = "DUPLICATED";
                public const String CANCELLED = "CANCELLED";
                public const String SUCCESSFUL = "SUCCESSFUL / APPROVED";
                public const String PENDING = "PENDING";
                public const String REJECTED = "REJECTED";
                public const String UNDEFINED = "UNDEFINED";
                public const String ERROR = "IN ERROR";
            }
        }

        public static class Wompi
        {
            public static class EventType
            {
                public const String TRANSACTION_UPDATED = "transaction.updated";
            }

            public static class ExtraParams
            {
                public const String AcceptanceTokenKey = "AcceptanceToken";
                public const String PermalinkKey = "Permalink";
            }

            public static class PaymentMethod
            {
                public const String BancolombiaTransferType = "BANCOLOMBIA_TRANSFER";
                public const String NequiType = "NEQUI";
                public const String QR = "QR_";
                public const String RedirectUrl = "RedirectUrl";
                /// <summary>
                /// A single underscore, the same character that ends the QR prefix above.
                /// </summary>
                public const String QRSplitCharacter = "_";
            }
        }
     }
}
