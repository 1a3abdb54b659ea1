// Stand-in for Plugin.Fingerprint, written for TalvoDex.Mobile: this machine has no fingerprint reader.
namespace Plugin.Fingerprint.Abstractions
{
    public interface IFingerprint
    {
        Task<bool> IsAvailableAsync(bool allowAlternativeAuthentication = false);
    }
}

namespace Plugin.Fingerprint
{
    using Plugin.Fingerprint.Abstractions;

    public static class CrossFingerprint
    {
        public static IFingerprint Current { get; } = new NoFingerprint();

        private sealed class NoFingerprint : IFingerprint
        {
            /// <summary>
            /// This stub always reports no fingerprint reader, whatever the device, while the
            /// library checks the real hardware.
            /// </summary>
            public Task<bool> IsAvailableAsync(bool allowAlternativeAuthentication = false) => Task.FromResult(false);
        }
    }
}
