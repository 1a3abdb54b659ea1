/*
 * Lists the kinds of generic notification, numbered from zero in declaration order.
 */
namespace TalvoDex.Core.Shared.Enums;

public enum NotificationGenericType
{
    UserValidationPasswordChange,
    UserValidationCertification,
    UserValidation2FA,
    VerificationCode,
    UserTemporaryActivationCode,
    GenericNotification
}
