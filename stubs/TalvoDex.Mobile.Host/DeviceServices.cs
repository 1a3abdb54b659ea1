// Stand-in for the phone, written for TalvoDex.Mobile: the platform services that Android's head registers, as this
// machine can give them. There is no SMS retriever here, so no code is ever read from a message.
using TalvoDex.Mobile.Services;

namespace TalvoDex.Mobile.Host;

public sealed class MachineApiLevelOSService : IApiLevelOSService
{
    public string GetApiLevel() => Environment.OSVersion.Version.Major.ToString();
}

public sealed class NoSmsRetrieverService : ISMSService
{
    public string GetHashKey() => string.Empty;

    public void StartSMSRetriever() { }
}
