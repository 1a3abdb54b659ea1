using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Entity.Enums;

namespace TalvoDex.Mobile.Shared;

/// <summary>
/// Gap (missing from the first commit): the file picker of the sign-up (B2B documents) and marking (image) screens. It
/// lets the user pick a file and hands it back as a <see cref="FileInformation"/> (name, base64 content, length);
/// null when the user picks nothing.
/// </summary>
public static class MediaPickerHelper
{
    /// <summary>Picks an image, or also a PDF document when <paramref name="allowDocuments"/> is true.</summary>
    public static Task<FileInformation?> SelectFileAsync(bool allowDocuments)
        => SelectFileAsync(new PickOptions
        {
            FileTypes = allowDocuments
                ? new FilePickerFileType(new Dictionary<DevicePlatform, IEnumerable<string>> { { DevicePlatform.Android, new[] { "image/png", "image/jpeg", "application/pdf" } } })
                : FilePickerFileType.Images
        });

    public static async Task<FileInformation?> SelectFileAsync(PickOptions options)
    {
        var file = await FilePicker.PickAsync(options);
        if (file is null) return null;
        await using var stream = await file.OpenReadAsync();
        var bytes = stream.ToByteArray();
        return new FileInformation
        {
            FileName = file.FileName,
            FileBase64String = Convert.ToBase64String(bytes),
            Length = bytes.LongLength,
            Success = true,
        };
    }
}
