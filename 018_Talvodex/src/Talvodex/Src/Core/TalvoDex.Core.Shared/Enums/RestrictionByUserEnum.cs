/*
 * User restrictions numbered None 0 to ReadOnly 3. Each has a method name, a code, and Spanish and
 * English messages.
 */
using TalvoDex.Core.Shared.Attributes;

namespace TalvoDex.Core.Shared.Enums
{
    public enum RestrictionByUserEnum
    {
        /// <summary>
        /// None carries no attribute, so an attribute lookup on it returns nothing.
        /// </summary>
        None = 0,
        [UserRestriction(methodName: "Buy", codeRestriction: "BUY", esRestriction: "Restricción para Comprar", enRestriction: "Restriction to Buy")]
        Buy,
        [UserRestriction(methodName: "Requires2FA", codeRestriction: "2FA", esRestriction: "Requiere Código Autenticación", enRestriction: "Requires Authentication Code")]
        Requires2FA,
        [UserRestriction(methodName: "ReadOnly", codeRestriction: "READ", esRestriction: "No puede modificar información de la cuenta, ni cambiar de sitio", enRestriction: "Cannot modify account information or change sites")]
        ReadOnly,
        /// <summary>
        /// Buying equals Buy, 1; Channels2FA equals Requires2FA, 2.
        /// </summary>
        Buying = Buy,
        Channels2FA = Requires2FA
    }
}
