/*
 * Email sending result that carries only the DataResponseBase error and timing fields.
 */
namespace Evmeria.Core.Api
{
    public class EmailNotificationResponse : DataResponseBase
    {
        public EmailNotificationResponse()
        {
            
        }
    }
}
