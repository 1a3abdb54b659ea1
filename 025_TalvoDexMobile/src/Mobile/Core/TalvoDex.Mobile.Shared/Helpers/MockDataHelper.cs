/*
 * Produces placeholder category data on a background thread: six "Actualizando" options, the first
 * of which holds four more as its child items. Every option takes its loading, error and full
 * image URLs from AppSettingsHelper.
 */
using System.Threading.Tasks;
using TalvoDex.Mobile.Shared.Resources;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Services;

namespace TalvoDex.Mobile.Shared.Helpers;
public static class MockDataHelper
{
    public static Task<PlatformOptionCollection> GetCategoriesAsync()
      => Task.Run(() =>
      {
          var updatingMenuItem = GetUpdatingMenuItem();
          // This is the same reference as updatingMenuItem, so setting Items below also fills the
          // first entry of the result.
          var firstCategory = updatingMenuItem;
          var items = new PlatformOptionCollection
          {
              GetUpdatingMenuItem(),
              GetUpdatingMenuItem(),
              GetUpdatingMenuItem(),
              GetUpdatingMenuItem()
          };

          firstCategory.Items = items;

          var result = new PlatformOptionCollection
          {
              updatingMenuItem,
              GetUpdatingMenuItem(),
              GetUpdatingMenuItem(),
              GetUpdatingMenuItem(),
              GetUpdatingMenuItem(),
              GetUpdatingMenuItem()
          };

          return result;
      });

    /// <summary>
    /// Each call returns a new instance, so the list entries share no state except the one that is
    /// reused as firstCategory.
    /// </summary>
    private static PlatformOption GetUpdatingMenuItem()
    => new(AppSettingsHelper.LoadingImageUrl, AppSettingsHelper.ErrorImageUrl)
    {
        ImageFullPath = AppSettingsHelper.ImageURL,
        Name = "Actualizando"
    };
}
