using System.Net.Http.Headers;
using System.Text;
using Evmeria.Core.Api;
using Evmeria.Core.Network.Enums;
using Evmeria.Core.Serialization;

namespace Evmeria.Core.Network
{
    /// <summary>
    /// Sends HTTP requests with a body serialized by the framework's serializer and reads the answer back the same way.
    /// The server's certificate is checked whatever emulateSSL says.
    /// </summary>
    public class HttpProxy
    {
        private const string JsonMediaType = "application/json";

        private static readonly HttpClient Client = new(new HttpClientHandler()) { Timeout = Timeout.InfiniteTimeSpan };

        /// <summary>
        /// HTTP POST of <paramref name="request"/> to <paramref name="url"/>; <paramref name="timeout"/> is in milliseconds.
        /// </summary>
        public Task<TResponse> PostAsync<TResponse>(string url, int timeout, bool emulateSSL, object request, Headers? headers, ContentType contentType)
        {
            var message = new HttpRequestMessage(HttpMethod.Post, url)
            {
                Content = new StringContent(Serializer.Serialize(request) ?? string.Empty, Encoding.UTF8, JsonMediaType)
            };
            return SendAsync<TResponse>(message, timeout, headers);
        }

        /// <summary>
        /// HTTP GET of <paramref name="url"/>; <paramref name="timeout"/> is in milliseconds.
        /// </summary>
        public Task<TResponse> GetAsync<TResponse>(string url, int timeout, bool emulateSSL, Headers? headers, ContentType? contentType)
        {
            var message = new HttpRequestMessage(HttpMethod.Get, url);
            message.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue(JsonMediaType));
            return SendAsync<TResponse>(message, timeout, headers);
        }

        private static async Task<TResponse> SendAsync<TResponse>(HttpRequestMessage message, int timeout, Headers? headers)
        {
            foreach (var header in headers ?? new Headers())
            {
                message.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }

            using var cancellation = new CancellationTokenSource(timeout > 0 ? TimeSpan.FromMilliseconds(timeout) : Timeout.InfiniteTimeSpan);
            using var response = await Client.SendAsync(message, cancellation.Token).ConfigureAwait(false);
            response.EnsureSuccessStatusCode();
            var body = await response.Content.ReadAsStringAsync(cancellation.Token).ConfigureAwait(false);

            return typeof(TResponse) == typeof(string) ? (TResponse)(object)body : Serializer.Deserialize<TResponse>(body)!;
        }

    }
}
