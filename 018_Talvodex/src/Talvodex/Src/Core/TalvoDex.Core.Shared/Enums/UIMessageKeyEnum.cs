/*
 * Keys for UI messages, numbered implicitly 0 to 9. UpdateCustomerInformation equals
 * UpdateInformationMessageKey, 9, and DateFirstIdentificationDocument equals
 * SecurityQuestionExpeditionDate, 2.
 */
namespace TalvoDex.Core.Shared.Enums
{
    public enum UIMessageKeyEnum
    {
        TotalValuePurchaseCheckOutMessage,
        SecurityQuestion,
        SecurityQuestionExpeditionDate,
        SecurityQuestionExpeditionCity,
        SecurityQuestionIdentificationNumber,
        PurchaseOrderDeliveryWebMessageKey,
        PurchaseOrderDeliveryMobileMessageKey,
        PromotionSingularKey,
        PromotionPluralKey,
        UpdateInformationMessageKey,
        UpdateCustomerInformation = UpdateInformationMessageKey,
        DateFirstIdentificationDocument = SecurityQuestionExpeditionDate
    }
}
