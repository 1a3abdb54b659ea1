/*
 * View model for a tips document viewer. It sets its title from MyTips at construction and takes
 * the document URL from navigation parameters. It exposes loading and error image URLs read from
 * AppSettingsHelper.
 */
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core;
using TalvoDex.Mobile.Resources.Messages;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Constants;

namespace TalvoDex.Mobile.Shared.ViewModels;

public class TipsViewerViewModel : MobileViewModelBase
{
    private string _documentUrl;

    #region Constructor

    public TipsViewerViewModel()
    {
        Title = MyTips.Title;
    }

    #endregion

    public override void NavigateParameters(INavigationParameters navigationParameters)
    {
        // Reads the value stored under Content.DocumentUrl. Assigning it through SetProperty
        // raises change notification for any view bound to it.
        DocumentUrl = navigationParameters.GetValue<string>(Content.DocumentUrl);
    }

    public string DocumentUrl { get => _documentUrl; set => SetProperty(ref _documentUrl, value); }

    public string LoadingImageUrl { get => AppSettingsHelper.LoadingImageUrl; }

    public string ErrorImageUrl { get => AppSettingsHelper.ErrorImageUrl; }
}
