using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Entity;

namespace TalvoDex.Mobile.Services.Extensions;

public static class PlatformOptionExtensions
{
    /// <summary>
    /// The menu's option cards as the options the app shows, with their images' placeholders.
    /// </summary>
    public static PlatformOptionCollection ToPlatformOptionCollection(this IEnumerable<PlatformOptionCardDTO> cards)
        => new(cards.Select(card => new PlatformOption(AppSettingsHelper.LoadingImageUrl, AppSettingsHelper.ErrorImageUrl)
        {
            Id = card.Id,
            Name = card.Name,
            NameToDisplay = card.NameToDisplay,
            ImageFullPath = card.ImageFullPath,
            SourceId = card.SourceId,
            SourceType = card.SourceType,
            SourceBase = card.SourceBase,
            Behaviour = card.Behaviour,
            Items = card.Items.ToPlatformOptionCollection()
        }));
}
