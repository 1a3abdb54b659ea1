/*
 * Carries a list of users. Successful starts as true.
 */
namespace Evmeria.Core.Api
{
    public class UserResponse : ResponseBase
    {

        public UserResponse()
        {
            Successful = true;
        }

        public UserCollection Users { get; set; }

    }
}
