/*
 * Shows a PDF in a modal page and lets the user share or open it. NavigateParameters stores a URL,
 * a file name, a Base64 payload, a save-button flag and a color. When the view appears,
 * LoadDocumentSourceAsync builds a RadFixedDocument from the URL if one was given, otherwise from
 * the Base64 text, otherwise leaves it empty, and assigns it to Source. Sharing and opening a
 * local copy both go through GetDocumentFilePath, which exports Source into the cache directory
 * under the passed file name, so they rely on Source having been loaded first. Each action runs
 * inside ExcecuteFuncAsync, with errors routed to ExceptionHandlerHelper.
 */
using Evmeria.Core.Extensions;
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core;
using Evmeria.Mobile.Core.Helpers;
using TalvoDex.Mobile.Resources.Helpers;
using TalvoDex.Mobile.Services.Constants;
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using Telerik.Windows.Documents.Fixed.FormatProviders.Pdf;
using Telerik.Windows.Documents.Fixed.Model;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using Color = Microsoft.Maui.Graphics.Color;
using Colors = Microsoft.Maui.Graphics.Colors;
using Microsoft.Maui.Devices;
using ResourceHelper = TalvoDex.Mobile.Resources.Helpers.ResourceHelper;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    public class PdfViewerViewModel : MobileViewModelBase
    {
        #region Fields
        private RadFixedDocument _source;

        private string _fileName;

        private Uri _uri;

        /// <summary>
        /// Base64-encoded PDF content, read only when no URI is supplied.
        /// </summary>
        private string _documentBytes;

        private bool _showSaveButton;
        #endregion

        #region Commands
        public ICommand CloseCommand { get; }

        public ICommand SaveCommand { get; }

        public ICommand SharedCommand { get; }
        #endregion

        #region Constructor
        public PdfViewerViewModel()
        {

            // Each command just awaits its private method; failures are handled inside those
            // methods, not here.
            CloseCommand = new Command(async () =>
            {
                await CloseAsync();
            });

            SaveCommand = new Command(async () =>
            {
                await SaveAsync();               
            });

            SharedCommand = new Command(async () =>
            {
                await SharedAsync();
            });

        }
        #endregion

        #region Abstracts
        public override async Task OnViewAppearingAsync()
        {
            await LoadDocumentSourceAsync();
        }

        public override void NavigateParameters(INavigationParameters navigationParameters)
        {
            _uri = navigationParameters.GetValue<Uri>(Variables.PdfDocumentSource);

            _fileName = navigationParameters.GetValue<string>(Variables.PdfFileName);

            _documentBytes = navigationParameters.GetValue<string>(Variables.PdfDocumentBytes);

            ShowSaveButton = navigationParameters.GetValue<bool>(Variables.ShowSavePdfButton);

            // A missing or default color falls back to the app-wide ResourceHelper.PrimaryColor.
            var primaryColor = navigationParameters.GetValue<Color>(Variables.PrimaryColor);
            if (primaryColor is null || primaryColor.IsDefault())
                PrimaryColor = ResourceHelper.PrimaryColor;
            else
                PrimaryColor = primaryColor;
        }
        #endregion

        #region Properties

        public RadFixedDocument Source
        {
            get => _source;
            set
            {
                SetProperty(ref _source, value);
            }
        }

        #endregion

        #region Methods
        private async Task LoadDocumentSourceAsync()
        {
            await ExcecuteFuncAsync(async () =>
            {
                var source = new RadFixedDocument();
                // The URI takes precedence over the byte payload; if neither is present, Source
                // becomes an empty RadFixedDocument rather than null.
                if (_uri is not null && !_uri.ToString().IsNullOrEmpty())
                {
                    using var client = new HttpClient();
                    var response = await client.GetAsync(_uri.ToString());
                    var formatProvider = new PdfFormatProvider();
                    using var stream = await response.Content.ReadAsStreamAsync();
                    source = formatProvider.Import(stream);
                }
                else if (!_documentBytes.IsNullOrEmpty())
                {
                    var formatProvider = new PdfFormatProvider();
                    // Convert.FromBase64String throws FormatException on malformed text, which
                    // goes to the error callback before Source is assigned, so Source keeps its
                    // previous value.
                    var bytes = Convert.FromBase64String(_documentBytes);
                    source = formatProvider.Import(bytes);
                }

                Source = source;
            },
            (ex) =>
            {
                ExceptionHandlerHelper.HandleException(ex);
            });
        }

        private async Task SharedAsync()
        {
            await ExcecuteFuncAsync(async () =>
            {
                var filePath = GetDocumentFilePath();                
                // Shares the freshly exported cache copy rather than the original download or
                // payload.
                await Share.RequestAsync(new ShareFileRequest
                {
                    File = new ShareFile(filePath),
                });
            },
            (ex) =>
            {
                ExceptionHandlerHelper.HandleException(ex);
            });
        }

        private async Task SaveAsync()
        {
            await ExcecuteFuncAsync(async () =>
            {
                // For URL-based documents, iOS opens the re-exported cached copy with the system
                // handler, while other platforms open the original URL in the system browser,
                // tinted with the app's primary color.
                if (_uri is not null && !_uri.ToString().IsNullOrEmpty())
                {
                    if (DeviceInfo.Platform == DevicePlatform.iOS)
                    {
                        var filePath = GetDocumentFilePath();
                        await Launcher.OpenAsync(new OpenFileRequest
                        {
                            File = new ReadOnlyFile(filePath)
                        });
                    }
                    else
                    {
                        await Browser.OpenAsync(_uri, new BrowserLaunchOptions
                        {
                            LaunchMode = BrowserLaunchMode.SystemPreferred,
                            TitleMode = BrowserTitleMode.Hide,
                            PreferredToolbarColor = ResourceHelper.PrimaryColor,
                            PreferredControlColor = Colors.White
                        });
                    }
                }
                else
                {
                    // Documents built from Base64 content have no URL, so they are opened from the
                    // exported cache file.
                    var filePath = GetDocumentFilePath();
                    await Launcher.OpenAsync(new OpenFileRequest
                    {
                        File = new ReadOnlyFile(filePath)
                    });
                }
            },
            (ex) =>
            {
                ExceptionHandlerHelper.HandleException(ex);
            });
        }

        /// <summary>
        /// Writes Source to FileSystem.CacheDirectory combined with _fileName, overwriting any
        /// earlier file of that name, and returns the path. For example, a file name of report.pdf
        /// yields cache/report.pdf. When Source is null it returns an empty string without touching
        /// the disk.
        /// </summary>
        private string GetDocumentFilePath()
        {
            var fileName = _fileName;
            var filePath = Path.Combine(FileSystem.CacheDirectory, fileName);

            if (Source is not null)
            {
                using (var fs = File.Create(filePath))
                {
                    var provider = new PdfFormatProvider();
                    provider.Export(Source, fs);
                }
            }
            else
            {
                return string.Empty;
            }

            return filePath;
        }

        private async Task CloseAsync()
        {
            await _navigationService.PopModalAsync();
        }

        /// <summary>
        /// Bound by the view to show or hide the save button; it is set only from the navigation
        /// parameter.
        /// </summary>
        public bool ShowSaveButton
        {
            get => _showSaveButton;
            set
            {
                SetProperty(ref _showSaveButton, value);
            }
        }
        #endregion Methods

    }
}
