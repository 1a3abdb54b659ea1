/*
 * Plain message payload of four strings (type, title, subtitle and body), each null by default.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class ClientMessageDTO
    {
        public string MessageType { get; set; }
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public string Message { get; set; }
    }
}
