/*
 * Records a failed Connect call: its endpoint, entity path, action, payload text and the thrown
 * exception.
 */
namespace Evmeria.Core.Api
{
    public class ConnectExceptionReceived
    {
        public string Endpoint { get; set; }
        public string EntityPath { get; set; }
        public string Action { get; set; }
        public string Payload { get; set; }
        public System.Exception Exception { get; set; }
    }
}
