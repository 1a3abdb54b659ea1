/*
 * A request to generate an access link, holding named values and a link type.
 */
using Evmeria.Core.Shared;
using Evmeria.Core.Shared.Enums;

namespace Evmeria.Core.Api
{
    public class AccessLinkRequest : Request
    {
        public Container Datamap { get; set; } = new Container();
        public virtual AccessLinkType Type { get; set; }
    }
}
