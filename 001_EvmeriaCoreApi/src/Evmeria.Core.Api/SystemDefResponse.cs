/*
 * A response that holds one SystemDef entity and is marked successful when constructed.
 */
namespace Evmeria.Core.Api
{
    public class SystemDefResponse : ResponseBase
    {

        public SystemDefResponse()
        {
            Successful = true;
        }

        public SystemDef Entity { get; set; }
    }
}
