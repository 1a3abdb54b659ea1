/*
 * Turns the menu's option cards into a tree of PlatformOption objects. The public method reads the
 * four colours once from ResourceHelper's default navigation options. The private overload then
 * copies each card's fields and those colours into a new option, and recurses into the card's
 * Items, so every level carries the same colours and image placeholders.
 */
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Entity;

namespace TalvoDex.Mobile.Services.Extensions;

public static class PlatformOptionExtensions
{
    /// <summary>
    /// The menu's option cards as the options the app shows, with their images' placeholders, in the app's colors.
    /// </summary>
    public static PlatformOptionCollection ToPlatformOptionCollection(this IEnumerable<PlatformOptionCardDTO> cards)
        => cards.ToPlatformOptionCollection(TalvoDex.Mobile.Resources.Helpers.ResourceHelper.GetDefaultNavigationOptions().PlatformOption);

    /// <summary>
    /// Example: a card with two child cards yields one option whose Items holds two options. Each
    /// is built by this same call, so each gets the same four colours and the same loading and
    /// error image URLs.
    /// </summary>
    private static PlatformOptionCollection ToPlatformOptionCollection(this IEnumerable<PlatformOptionCardDTO> cards, PlatformOption colors)
        => new(cards.Select(card => new PlatformOption(AppSettingsHelper.LoadingImageUrl, AppSettingsHelper.ErrorImageUrl)
        {
            AllianceColor = colors.AllianceColor,
            PrimaryBackgroundColor = colors.PrimaryBackgroundColor,
            PrimaryButtonColor = colors.PrimaryButtonColor,
            PrimaryButtonTextColor = colors.PrimaryButtonTextColor,
            Id = card.Id,
            Name = card.Name,
            NameToDisplay = card.NameToDisplay,
            ImageFullPath = card.ImageFullPath,
            SourceId = card.SourceId,
            SourceType = card.SourceType,
            SourceBase = card.SourceBase,
            Behaviour = card.Behaviour,
            Items = card.Items.ToPlatformOptionCollection(colors)
        }));
}
