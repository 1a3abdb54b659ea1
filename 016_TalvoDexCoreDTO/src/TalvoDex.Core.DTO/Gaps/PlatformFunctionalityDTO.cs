/*
 * Adds no members to FunctionalityProperty and serves as the type argument of the functionality
 * request and response.
 */
using TalvoDex.Core.Shared.Functionality;

namespace TalvoDex.Core.DTO
{
    public class PlatformFunctionalityDTO : FunctionalityProperty
    {
    }
}
