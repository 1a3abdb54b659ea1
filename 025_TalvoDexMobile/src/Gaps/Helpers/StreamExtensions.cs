namespace TalvoDex.Mobile.Shared;

/// <summary>Gap (missing from the first commit): the bytes of a picked file's stream (SignUpB2BViewModel).</summary>
public static class StreamExtensions
{
    public static byte[] ToByteArray(this Stream stream)
    {
        if (stream is MemoryStream memory) return memory.ToArray();
        using var copy = new MemoryStream();
        stream.CopyTo(copy);
        return copy.ToArray();
    }
}
