/*
 * Lists the content subcategories of one category for the customer's branch office, and opens the
 * tips view filtered by the subcategory the user taps. Navigation parameters supply the title,
 * category id and department name that the load and the tap use later. Appearing loads the list
 * through the classification service only while the list is still empty. A tap is tracked with the
 * monitoring service, sets the label on the navigation options and opens the tips view as a modal.
 */
using System.Windows.Input;
using Evmeria.Core.Extensions;
using Evmeria.Core.Mvvm;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Services.Extensions;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Shared.Resources;
using Variables = TalvoDex.Mobile.Services.Constants.Variables;

namespace TalvoDex.Mobile.Shared.ViewModels;

internal class ContentSubCategoryViewModel : PlatformViewModelBase
{
    #region Private Fields

    private readonly IContentBySupplierSubCategoriesClassificationManagerService _contentBySupplierSubCategoriesClassificationManagerService;
    private readonly IApplicationMonitoringService _applicationMonitoringService;
    /// <summary>
    /// Bound list that GetSubcategoriesAsync fills; OnViewAppearingAsync checks it to decide
    /// whether to load.
    /// </summary>
    private ObservableList<ContentBySupplierSubCategoriesClassificationDTO> _contentSubcategories = new ObservableList<ContentBySupplierSubCategoriesClassificationDTO>();
    /// <summary>
    /// Parent category whose subcategories are requested; it stays Guid.Empty unless
    /// NavigateParameters sets it first.
    /// </summary>
    private Guid _categoryId;
    /// <summary>
    /// Used only in the tracking call when a subcategory is tapped.
    /// </summary>
    private string _departmentName;

    #endregion

    #region Commands

    public ICommand SubcategoryContentTappedCommand { get; }

    #endregion

    #region Constructor

    public ContentSubCategoryViewModel(
        IContentBySupplierSubCategoriesClassificationManagerService contentBySupplierSubCategoriesClassificationManagerService,
        IApplicationMonitoringService applicationMonitoringService)
    {
        _contentBySupplierSubCategoriesClassificationManagerService = contentBySupplierSubCategoriesClassificationManagerService;
        _applicationMonitoringService = applicationMonitoringService;
        SubcategoryContentTappedCommand = new Command<ContentBySupplierSubCategoriesClassificationDTO>(async (subCategory) => await SubcategoryContentTappedAsync(subCategory));
    }

    #endregion

    #region Overrides

    public override async Task OnViewAppearingAsync()
    {
        // A non-empty list means an earlier appearance already loaded it, so coming back to this
        // view sends no new request; an empty or failed load is requested again on the next
        // appearance.
        if (ContentSubcategories.Any())
            return;

        await GetSubcategoriesAsync();
    }

    /// <summary>
    /// Declared async void but awaits nothing, so all three values are assigned before it returns.
    /// </summary>
    public override async void NavigateParameters(INavigationParameters navigationParameters)
    {
        Title = navigationParameters.GetValue<string>(Variables.Title);

        _categoryId = navigationParameters.GetValue<Guid>(Variables.CategoryId);
        _departmentName = navigationParameters.GetValue<string>(Variables.DepartmentName);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Evento tappeado de la Suncategoria de contenido. Se redirige a la vista de MyTips filtrando por esta suncategoria
    /// </summary>
    /// <param name="subCategory">Subcategoria seleccionada</param>
    private async Task SubcategoryContentTappedAsync(ContentBySupplierSubCategoriesClassificationDTO subCategory)
    {
        await ExcecuteFuncAsync(async () =>
        {
            // Tracks the tap with the subcategory name, the screen title and the department name
            // from the navigation parameters.
            _applicationMonitoringService.TrackSubCategory(subCategory.Name, Title, _departmentName);

            // Replaces the account option on the inherited NavigationOptions so that it carries
            // the subcategory name as its label; the whole options object is then passed to the
            // tips view.
            NavigationOptions.AccountOption = new AccountOption
            {
                Label = subCategory.Name
            };

            // The subcategory's Id travels under the CategoryId key, and IsMyTipsModal marks the
            // tips view as opened modally.
            await _navigationService.NavigateToModalAsync(ViewNames.MyTipsView, new NavigationParameters
            {
                { Variables.IsMyTipsModal, true },
                { Variables.CategoryId, subCategory.Id },
                { Variables.NavigationOptions, NavigationOptions }
            });
        });
    }

    /// <summary>
    /// Método que obtiene las subcategorías
    /// </summary>
    private async Task GetSubcategoriesAsync()
    {
        // Exceptions from this block go to the connection exception handler.
        await ExcecuteFuncAsync(async () =>
        {
            // The request is scoped to the customer's current branch office plus the parent
            // category.
            var branchOffice = await CustomerHelper.GetBranchOfficeAsync();

            var request = new ContentBySupplierSubCategoriesClassificationRequestDTO
            {
                BranchOfficeId = branchOffice.Id,
                ContentBySupplierCategoryId = _categoryId,
            };

            var response = await _contentBySupplierSubCategoriesClassificationManagerService.GetSubCategoriesClassificationByFatherIdAsync(request);

            // On success the bound list is cleared and refilled in place, so earlier items are not
            // duplicated and the same collection instance stays bound; otherwise the service's
            // user message is shown under the screen title.
            if (response.IsValidResponse())
            {
                ContentSubcategories.Clear();
                ContentSubcategories.AddRange(response.Data.Payload.EntityCollection);
            }
            else
                await _deviceCommunicatorService.PopupAlertAsync(Title, response.Data.Payload.UserMessage);
        }, ExceptionHandlerHelper.HandleConnectionException);
    }

    #endregion

    #region Public Properties

    public ObservableList<ContentBySupplierSubCategoriesClassificationDTO> ContentSubcategories
    {
        get => _contentSubcategories;
        set => SetProperty(ref _contentSubcategories, value);
    }

    #endregion
}
