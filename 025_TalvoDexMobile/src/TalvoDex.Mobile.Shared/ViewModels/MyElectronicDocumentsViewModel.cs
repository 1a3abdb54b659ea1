/*
 * Lists a customer's electronic documents and opens a chosen one as PDF or XML. When the view
 * appears, it rebuilds the document-type choices from an enum, and it opens the search popup if no
 * search has run yet. A search needs a selected type. It sends the trimmed inputs plus the cached
 * customer's identification and replaces the result list. For each result row, a PDF opens in a
 * modal viewer page by URL. An XML file is downloaded to the cache and handed to the system on
 * iOS, or opened in a browser elsewhere. Service failures show an alert with the server's user
 * message or a default text.
 */
using System.Windows.Input;
using Evmeria.Core.Extensions;
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core.Interfaces;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Storage;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared.Enums;
using TalvoDex.Core.Shared.Helpers;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Resources.Helpers;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Shared.Resources;
using AppResources = TalvoDex.Mobile.Resources.AppResources;

namespace TalvoDex.Mobile.Shared.ViewModels;

public class MyElectronicDocumentsViewModel : PlatformViewModelBase
{
    #region [ Attributes ]

    private readonly IElectronicDocumentsService _electronicDocumentsService;
    private readonly ICustomerCacheService _customerCacheService;
    /// <summary>
    /// Appended to the document number to form the file name given to the PDF viewer, so number 123
    /// becomes "123.pdf".
    /// </summary>
    private const string PdfExtension = ".pdf";

    /// <summary>
    /// Starts as an empty list rather than null, so bindings have a collection before the first
    /// search.
    /// </summary>
    private ObservableList<ElectronicDocumentsItemReportDTO> _electronicDocuments = [];
    private ObservableList<ElectronicDocument> _documentTypes;
    private ElectronicDocument _documentTypeSelected;
    private string _documentNumber = string.Empty;
    private string _customerAccount = string.Empty;
    /// <summary>
    /// Set to true once a search passes type validation. While it is false, each appearance of the
    /// view reopens the search popup.
    /// </summary>
    private bool _searchDocumentFirstTime;
    private bool _isOpenElectronicDocumentsPopup;

    #endregion [ Attributes ]

    #region [ Builders ]

    public MyElectronicDocumentsViewModel(IElectronicDocumentsService electronicDocumentsService, ICustomerCacheService customerCacheService)
    {
        _electronicDocumentsService = electronicDocumentsService;
        _customerCacheService = customerCacheService;

        Title = AppResources.MyElectronicDocuments_Title;

        // These async lambdas run without the command awaiting them, so each method handles its
        // own errors through ExcecuteFuncAsync and its connection-exception handler.
        SearchDocumentsCommand = new Command(async () => await SearchDocumentsAsync());
        CloseElectronicDocumentsPopupCommand = new Command(CloseElectronicDocumentsPopup);
        OpenElectronicDocumentsPopupCommand = new Command(OpenElectronicDocumentsPopup);
        ViewPdfDocumentCommand = new Command<ElectronicDocumentsItemReportDTO>(async (electronicDocument) => await ViewPdfDocumentAsync(electronicDocument));
        ViewXmlDocumentCommand = new Command<ElectronicDocumentsItemReportDTO>(async (electronicDocument) => await ViewXmlDocumentAsync(electronicDocument));
    }

    #endregion [ Builders ]

    #region [ Methods ]

    public override async Task OnViewAppearingAsync()
    {
        await base.OnViewAppearingAsync();
        await GetDocumentTypesAsync().ConfigureAwait(false);

        // Covers both the first visit and any later visit before a validated search.
        if (!_searchDocumentFirstTime)
        {
            IsOpenElectronicDocumentsPopup = true;
        }
    }

    private async Task GetDocumentTypesAsync()
    {
        await Task.Delay(100);

        // Convert the ElectronicDocumentEnum to a ElectronicDocument object
        var electronicDocument = Enum.GetValues(typeof(ElectronicDocumentEnum))
            .Cast<ElectronicDocumentEnum>()
            .Select(item => new ElectronicDocument
            {
                Name = EnumsHelper.GetDescription(item),
                ElectronicDocumentEnum = item
            });

        // Add the Electronic Document Enums to the list
        ObservableList<ElectronicDocument> documentTypesList = new();

        foreach (var item in electronicDocument)
        {
            documentTypesList.Add(item);
        }

        DocumentTypes = documentTypesList;
    }

    private async Task SearchDocumentsAsync()
    {
        // Only the type is required. An empty document number or account is sent as an empty
        // string after trimming.
        if (DocumentTypeSelected is null)
        {
            await _deviceCommunicatorService.PopupAlertAsync(Title, string.Format(AppResources.MyElectronicDocuments_ValidationMessage, AppResources.MyElectronicDocuments_DocumentType));
            return;
        }

        await ExcecuteFuncAsync(async () =>
        {
            // The popup is closed and the flag set before the service call, so even a failed
            // search stops the popup from reopening on the next appearance.
            IsOpenElectronicDocumentsPopup = false;
            _searchDocumentFirstTime = true;

            // The identification always comes from the cached customer, never from user input.
            var customer = _customerCacheService.Get();

            var electronicDocumentsRequestDTO = new ElectronicDocumentsRequestDTO
            {
                CustomerAccount = CustomerAccount.Trim(),
                DocumentNumber = DocumentNumber.Trim(),
                DocumentType = DocumentTypeSelected.Name,
                Identification = customer.BasicInformation.Identification
            };

            var response = await _electronicDocumentsService.GetAllAsync(electronicDocumentsRequestDTO);

            // Any one of these conditions counts as failure. The earlier result list is then left
            // unchanged.
            if (response.Data.HasErrors || response.Data.Payload is null || !response.Data.Payload.Successful)
            {
                // The server's UserMessage is shown when it is not null. With no payload, the
                // default error text is used.
                var message = response.Data.Payload?.UserMessage ?? AppResources.MyElectronicDocuments_ErrorMessage;
                await _deviceCommunicatorService.PopupAlertAsync(Title, message);
                return;
            }

            // A new list is assigned instead of filling the old one, so SetProperty raises the
            // change notification for the whole result set.
            ElectronicDocuments = new ObservableList<ElectronicDocumentsItemReportDTO>(response.Data.Payload.EntityCollection);
        }, ExceptionHandlerHelper.HandleConnectionException);
    }

    private void CloseElectronicDocumentsPopup()
    {
        IsOpenElectronicDocumentsPopup = false;
    }

    private void OpenElectronicDocumentsPopup()
    {
        IsOpenElectronicDocumentsPopup = true;
    }

    private async Task ViewPdfDocumentAsync(ElectronicDocumentsItemReportDTO electronicDocument)
    {
        await ExcecuteFuncAsync(async () =>
        {
            // The file type travels as the enum's description string, and GetSpecificDocumentAsync
            // compares against the same descriptions to pick how to open it.
            await GetSpecificDocumentAsync(electronicDocument, EnumsHelper.GetDescription(ElectronicDocumentFileTypeEnum.Pdf));
        }, ExceptionHandlerHelper.HandleConnectionException);
    }

    private async Task ViewXmlDocumentAsync(ElectronicDocumentsItemReportDTO electronicDocument)
    {
        await ExcecuteFuncAsync(async () =>
        {
            await GetSpecificDocumentAsync(electronicDocument, EnumsHelper.GetDescription(ElectronicDocumentFileTypeEnum.Xml));
        }, ExceptionHandlerHelper.HandleConnectionException);
    }

    private async Task GetSpecificDocumentAsync(ElectronicDocumentsItemReportDTO electronicDocument, string fileType)
    {
        var customer = _customerCacheService.Get();

        // The request is built from the row's own values rather than the current search inputs,
        // plus FileType to ask for one format.
        var electronicDocumentsRequestDTO = new ElectronicDocumentsRequestDTO
        {
            CustomerAccount = electronicDocument.CustomerAccount,
            DocumentNumber = electronicDocument.DocumentNumber,
            DocumentType = electronicDocument.DocumentType,
            Identification = customer.BasicInformation.Identification,
            FileType = fileType
        };

        var response = await _electronicDocumentsService.GetAsync(electronicDocumentsRequestDTO);

        // A missing URL is also treated as failure, because both the XML and PDF branches need it.
        if (response.Data.HasErrors || response.Data.Payload is null || !response.Data.Payload.Successful || string.IsNullOrEmpty(response.Data.Payload.Url))
        {
            string? valueUserMessage = response?.Data?.Payload?.UserMessage;
            var message = string.IsNullOrEmpty(valueUserMessage) ? AppResources.MyElectronicDocuments_ErrorMessage : valueUserMessage;
            await _deviceCommunicatorService.PopupAlertAsync(Title, message);
            return;
        }

        // Only the XML and PDF descriptions are handled; any other file type string ends the
        // method without opening anything.
        if (fileType.Equals(EnumsHelper.GetDescription(ElectronicDocumentFileTypeEnum.Xml)))
        {
            // On iOS the XML file is downloaded and opened through the system launcher. Other
            // platforms show the URL in the system-preferred browser with the title hidden and the
            // app's primary color on the toolbar.
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                await OpenXmlFile(response.Data.Payload.Url);
            }
            else
            {
                await Browser.OpenAsync(response.Data.Payload.Url, new BrowserLaunchOptions
                {
                    LaunchMode = BrowserLaunchMode.SystemPreferred,
                    TitleMode = BrowserTitleMode.Hide,
                    PreferredToolbarColor = ResourceHelper.PrimaryColor,
                    PreferredControlColor = Colors.White
                });
            }
        }
        else if (fileType.Equals(EnumsHelper.GetDescription(ElectronicDocumentFileTypeEnum.Pdf)))
        {
            // The file name is built from the document number in the response payload's Entity,
            // not from the row the user tapped.
            await NavigateToPdfViewer(response.Data.Payload.Entity, response.Data.Payload.Url);
        }
    }

    private async Task NavigateToPdfViewer(ElectronicDocumentsItemReportDTO document, string url)
    {
        NavigationParameters navigationParameters = new NavigationParameters();
        // The viewer gets the URL as a Uri, the file name and a flag that shows its save button. A
        // URL that is not absolute makes the Uri constructor throw.
        navigationParameters.Add(Variables.PdfDocumentSource, new Uri(url));
        navigationParameters.Add(Variables.PdfFileName, document.DocumentNumber + PdfExtension);
        navigationParameters.Add(Variables.ShowSavePdfButton, true);
        await _navigationService.NavigateToModalAsync(ViewNames.PdfViewerView, navigationParameters);
    }

    private static async Task OpenXmlFile(string url)
    {
        // The file must be fully written and closed before the launcher opens it, which is why the
        // download completes first.
        var filePath = await GetFilePathAsync(url);

        var openFileRequest = new OpenFileRequest
        {
            File = new ReadOnlyFile(filePath)
        };

        await Launcher.OpenAsync(openFileRequest);
    }

    private static async Task<string> GetFilePathAsync(string url)
    {
        // The cached file takes the last segment of the URL as its name. A later download with the
        // same name overwrites it, because File.Create truncates.
        var filename = Path.GetFileName(url);
        var filePath = Path.Combine(FileSystem.CacheDirectory, filename);

        using (var httpClient = new HttpClient())
        {
            var response = await httpClient.GetAsync(url);
            // A non-success status throws here before any file is created. The exception reaches
            // the handler passed to ExcecuteFuncAsync by ViewXmlDocumentAsync.
            response.EnsureSuccessStatusCode();

            // The file and response streams are disposed when this block ends, so the file is
            // closed before its path is returned.
            using var fileStream = File.Create(filePath);
            using var stream = await response.Content.ReadAsStreamAsync();

            await stream.CopyToAsync(fileStream);
        }

        return filePath;
    }

    #endregion [ Methods ]

    #region [ Properties ]

    public ICommand SearchDocumentsCommand { get; private set; }

    public ICommand CloseElectronicDocumentsPopupCommand { get; private set; }

    public ICommand OpenElectronicDocumentsPopupCommand { get; private set; }

    public ICommand ViewPdfDocumentCommand { get; private set; }

    public ICommand ViewXmlDocumentCommand { get; private set; }

    /// <summary>
    /// Replaced as a whole after each successful search; SetProperty notifies the bound list of the
    /// new instance.
    /// </summary>
    public ObservableList<ElectronicDocumentsItemReportDTO> ElectronicDocuments
    {
        get => _electronicDocuments;
        set => SetProperty(ref _electronicDocuments, value);
    }

    /// <summary>
    /// Drives the search popup's visibility. It is set by the open and close commands, by the view
    /// appearing and by a validated search.
    /// </summary>
    public bool IsOpenElectronicDocumentsPopup
    {
        get => _isOpenElectronicDocumentsPopup;
        set => SetProperty(ref _isOpenElectronicDocumentsPopup, value);
    }

    public ObservableList<ElectronicDocument> DocumentTypes
    {
        get => _documentTypes;
        set => SetProperty(ref _documentTypes, value);
    }

    /// <summary>
    /// Must be set before SearchDocumentsAsync will call the service. Its Name becomes the
    /// request's DocumentType.
    /// </summary>
    public ElectronicDocument DocumentTypeSelected
    {
        get => _documentTypeSelected;
        set => SetProperty(ref _documentTypeSelected, value);
    }

    public string DocumentNumber
    {
        get => _documentNumber;
        set => SetProperty(ref _documentNumber, value);
    }

    public string CustomerAccount
    {
        get => _customerAccount;
        set => SetProperty(ref _customerAccount, value);
    }

    #endregion [ Properties ]
}
