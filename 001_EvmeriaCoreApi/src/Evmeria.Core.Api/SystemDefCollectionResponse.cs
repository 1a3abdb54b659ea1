/*
 * Carries a collection of system definitions. Successful starts as true, while the base default is
 * false.
 */
namespace Evmeria.Core.Api
{
    public class SystemDefCollectionResponse : ResponseBase
    {

        public SystemDefCollectionResponse()
        {
            Successful = true;
        }

        public SystemDefCollection Collection { get; set; }

    }
}
