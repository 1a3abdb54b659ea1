/*
 * Access link request whose Type always reads OneTimeUse.
 */
using Evmeria.Core.Shared.Enums;

namespace Evmeria.Core.Api
{
    public class OneTimeAccessLinkRequest : AccessLinkRequest
    {
        public override AccessLinkType Type => AccessLinkType.OneTimeUse;
    }
}
