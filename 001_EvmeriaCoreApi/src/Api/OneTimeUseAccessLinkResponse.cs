/*
 * Access link response whose Type always reads OneTimeUse.
 */
using Evmeria.Core.Shared.Enums;

namespace Evmeria.Core.Api
{
    public class OneTimeUseAccessLinkResponse : AccessLinkResponse
    {
        public override AccessLinkType Type => AccessLinkType.OneTimeUse;
    }
}
