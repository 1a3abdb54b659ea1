/*
 * Builds, in code, a sign-up form section with four fields: a state autocomplete, a city
 * autocomplete, an identification-type picker and an identification-number entry. Each field is
 * wrapped in a bordered row with an icon. Values flow through bindings whose source is this
 * control and whose paths climb three or four Parent levels to an ancestor's BindingContext, so
 * the control only works once it sits at that depth in the visual tree. The constructor keeps
 * enabled customer types with the pet-owner or client code. Picking a state clears the chosen
 * city, picking a city selects its state, and city searches are narrowed to the selected state's
 * code.
 */
using Evmeria.Mobile.Core.Converters;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using TalvoDex.Core.DTO.FrontOffice.Request;
using TalvoDex.Core.DTO.FrontOffice.Response;
using TalvoDex.Core.FrontOffice.Aplication;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared.Common;
using TalvoDex.Mobile.Controls.Popup;
using TalvoDex.Mobile.Controls.Popup.PopUpMultiSelectionControl;
using TalvoDex.Mobile.Core.DI;
using TalvoDex.Mobile.Core.Business.Common;
using TalvoDex.Mobile.Core.Entity.Common;
using TalvoDex.Mobile.Entity.SignUp;
using TalvoDex.Mobile.Lang;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services.Abstract.Common;
using TalvoDex.Mobile.Services.FrontOffice;
using TalvoDex.Mobile.Services.SignUp;
using Telerik.Maui.Controls;
using Telerik.Maui.Controls.AutoComplete;
using TalvoDex.Mobile.Services.Abstract.FrontOffice;

namespace TalvoDex.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignUpDocumentControl : ContentView
    {
        #region Controles
        /// <summary>
        /// Set to this instance during layout construction; the selection handlers and
        /// GetCitySuggestions reach the sibling autocompletes through it.
        /// </summary>
        private SignUpDocumentControl uxDocumentSignUpControl;
        /// <summary>
        /// Created by CreateLocationAutoComplete; its selected item is read as a StateResponse when
        /// filtering cities.
        /// </summary>
        private RadAutoComplete UxStateRadAutoCompleteView;
        /// <summary>
        /// Its selected item is read as a CityResponse when syncing the state field.
        /// </summary>
        private RadAutoComplete UxCityRadAutoCompleteView;
        /// <summary>
        /// Its items, selection and enabled state are bound three Parent levels up, not four like
        /// the autocompletes.
        /// </summary>
        private RadListPicker uxIdentificationTypePicker;
        /// <summary>
        /// Its text is bound to the ancestor context's Identification value.
        /// </summary>
        private Entry uxIdentificationRadEntry;
        #endregion

        #region Propiedades
        /// <summary>
        /// Holds the value passed to the write-only Office property.
        /// </summary>
        private SignUpOfficeEntity _office;
        /// <summary>
        /// Write-only: only a setter exists, so callers can assign but not read back through this
        /// property.
        /// </summary>
        public SignUpOfficeEntity Office
        {
            set => this._office = value;
        }

        /// <summary>
        /// Holds the value passed to the write-only Apartment property.
        /// </summary>
        private SignUpApartmentEntity _apartment;
        public SignUpApartmentEntity Apartment
        {
            set => this._apartment = value;
        }

        /// <summary>
        /// Starts empty and is filled only in the constructor with customer types whose code
        /// matches one of the two accepted codes.
        /// </summary>
        private List<CustomerTypeResponse> _customerTypes = new List<CustomerTypeResponse>();
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor principal
        /// </summary>
        public SignUpDocumentControl()
        {
            // Layout runs first so the controls and resources exist before any data is loaded.
            InitializeComponent();

            // Resolved from the container at construction time, so the service registration must
            // exist before this control is created.
            var customerTypeBusiness = IoCContainer.Resolver<ICustomerTypeService>();
            // Asks only for enabled customer types; filtering by code happens below.
            var customerTypeParams = new CustomerTypeRequest { Enabled = true };
            var customerTypesList = customerTypeBusiness.GetCustomerType(customerTypeParams);
            customerTypesList.ForEach(customerType =>
            {
                // Types whose code matches neither case fall to the default branch and are not
                // added.
                switch (customerType.Code)
                {
                    // The two cases share one body, so a pet-owner type and a client type are kept
                    // the same way.
                    case CustomerTypeResponse.PetOwnerCode:
                    case CustomerTypeResponse.ClientCode:
                        this._customerTypes.Add(customerType);
                        break;
                    // Returns only from the lambda for this item, so the loop continues with the
                    // next customer type.
                    default: return;
                }
            });
        }
        #endregion

        #region Diseño

        /// <summary>
        /// Construye los recursos y los controles del formulario.
        /// </summary>
        private void InitializeComponent()
        {
            var inverseBooleanConverter = new InverseBooleanConverter();

            this.Resources = new ResourceDictionary();
            this.Resources.Add("InverseBooleanConverter", inverseBooleanConverter);
            this.Resources.Add(StateSuggestionViewDataTemplateKey, new DataTemplate(this.CreateStateSuggestionView));
            this.Resources.Add(CitySuggestionViewDataTemplateKey, new DataTemplate(this.CreateCitySuggestionView));
            this.Resources.Add("headerTemplate", new ControlTemplate(this.CreatePickerHeaderView));
            this.Resources.Add("placeholderTemplate", new ControlTemplate(this.CreatePickerPlaceholderView));
            this.Resources.Add("selectedItemTemplate", new DataTemplate(this.CreatePickerSelectedItemView));
            this.Resources.Add("footerTemplate", new ControlTemplate(this.CreatePickerFooterView));

            this.uxDocumentSignUpControl = this;

            var contentLayout = new StackLayout();
            contentLayout.SetValue(VisualElement.StyleProperty, this.GetStaticResource("SignUpContentSlideView"));

            // Departamento
            this.UxStateRadAutoCompleteView = this.CreateLocationAutoComplete(
                "Parent.Parent.Parent.Parent.BindingContext.States",
                "Seleccione el Departamento...",
                this.UxStateRadAutoCompleteView_SuggestionItemSelected,
                new DataTemplate(this.CreateStateLoadingView),
                new DataTemplate(this.CreateStateNoResultsView));
            contentLayout.Children.Add(this.CreateFieldBorder("location.png", this.UxStateRadAutoCompleteView));

            // Ciudad
            this.UxCityRadAutoCompleteView = this.CreateLocationAutoComplete(
                "Parent.Parent.Parent.Parent.BindingContext.Cities",
                "Seleccione la Ciudad...",
                this.UxCityRadAutoCompleteView_SuggestionItemSelected,
                new DataTemplate(this.CreateCityLoadingView),
                new DataTemplate(this.CreateCityNoResultsView));
            contentLayout.Children.Add(this.CreateFieldBorder("location.png", this.UxCityRadAutoCompleteView));

            // Tipo de identificación
            var picker = new RadListPicker();
            picker.SetValue(RadPickerBase.DisplayLabelStyleProperty, this.GetStaticResource("IdentificationTypePlaceholderStyle"));
            picker.SetValue(RadListPicker.DisplayMemberPathProperty, "Name");
            picker.SetBinding(VisualElement.IsEnabledProperty, new Binding("Parent.Parent.Parent.BindingContext.IsBusy", converter: inverseBooleanConverter, source: this));
            picker.SetValue(RadListPicker.ItemStyleProperty, this.GetStaticResource("PickerItemStyle"));
            picker.SetBinding(RadListPicker.ItemsSourceProperty, new Binding("Parent.Parent.Parent.BindingContext.IdentificationTypes", source: this));
            picker.SetValue(RadPickerBase.PlaceholderTemplateProperty, this.GetStaticResource("placeholderTemplate"));
            picker.SetBinding(RadListPicker.SelectedItemProperty, new Binding("Parent.Parent.Parent.BindingContext.IdentificationType", BindingMode.TwoWay, source: this));
            picker.SetValue(RadListPicker.SelectedItemStyleProperty, this.GetStaticResource("PickerSelectedItemStyle"));
            picker.SetValue(RadListPicker.SelectedItemTemplateProperty, this.GetStaticResource("selectedItemTemplate"));
            picker.SetValue(RadListPicker.SelectionHighlightStyleProperty, this.GetStaticResource("PickerSelectionHighlightStyle"));
            picker.SetValue(VisualElement.StyleProperty, this.GetStaticResource("PickerStyle"));
            picker.SetValue(RadListPicker.ItemTemplateProperty, new DataTemplate(this.CreateIdentificationTypeItemView));

            var popupSettings = new PickerPopupSettings();
            popupSettings.SetValue(PickerPopupSettings.FooterTemplateProperty, this.GetStaticResource("footerTemplate"));
            popupSettings.SetValue(PickerPopupSettings.HeaderTemplateProperty, this.GetStaticResource("headerTemplate"));
            popupSettings.SetValue(PickerPopupSettings.IsPopupModalProperty, true);
            picker.SetValue(RadPickerBase.PopupSettingsProperty, popupSettings);

            this.uxIdentificationTypePicker = picker;
            contentLayout.Children.Add(this.CreateFieldBorder("document_type.png", this.uxIdentificationTypePicker));

            // Numero de identificación
            var identificationEntry = new Entry
            {
                BackgroundColor = Colors.Transparent,
                FontSize = 14d,
                HeightRequest = 40d,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                MaxLength = 30,
                Placeholder = "Numero de Identificación"
            };
            identificationEntry.SetValue(Entry.PlaceholderColorProperty, this.GetStaticResource("WatermarkTextColor"));
            identificationEntry.SetBinding(Entry.TextProperty, new Binding("Parent.Parent.Parent.BindingContext.Identification", source: this));

            this.uxIdentificationRadEntry = identificationEntry;
            contentLayout.Children.Add(this.CreateFieldBorder("identification.png", this.uxIdentificationRadEntry));

            this.Content = contentLayout;
        }

        /// <summary>
        /// Crea el autocompletar de ubicación (departamento o ciudad).
        /// </summary>
        /// <param name="itemsSourcePath">Ruta del listado de sugerencias.</param>
        /// <param name="placeholder">Texto de ayuda.</param>
        /// <param name="suggestionItemSelected">Manejador de la seleccion.</param>
        /// <param name="loadingTemplate">Plantilla mientras se cargan las sugerencias.</param>
        /// <param name="noResultsTemplate">Plantilla cuando no hay resultados.</param>
        /// <returns>Control de autocompletar</returns>
        private RadAutoComplete CreateLocationAutoComplete(string itemsSourcePath, string placeholder, EventHandler<SuggestionItemSelectedEventArgs> suggestionItemSelected, DataTemplate loadingTemplate, DataTemplate noResultsTemplate)
        {
            // Shared by the state and city fields; only the items path, placeholder, selection
            // handler and the loading and no-results templates differ between them.
            var autoComplete = new RadAutoComplete();
            // A zero border thickness and a transparent focus brush leave the visible frame to the
            // RadBorder that CreateFieldBorder adds.
            autoComplete.SetValue(RadBorder.BorderThicknessProperty, new Thickness(0d));
            autoComplete.SetValue(RadBorder.CornerRadiusProperty, new Thickness(5d));
            autoComplete.SetValue(RadAutoComplete.FocusedBorderBrushProperty, Brush.Transparent);
            autoComplete.SetValue(RadAutoComplete.FontSizeProperty, 14d);
            autoComplete.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
            // The binding source is this control, so the path is resolved from here upward through
            // the Parent chain, not from this control's own BindingContext.
            autoComplete.SetBinding(RadAutoComplete.ItemsSourceProperty, new Binding(itemsSourcePath, source: this));
            autoComplete.SetValue(RadAutoComplete.PlaceholderProperty, placeholder);
            autoComplete.SetValue(RadAutoComplete.PlaceholderColorProperty, this.GetStaticResource("WatermarkTextColor"));
            autoComplete.SetValue(RadAutoComplete.SuggestionItemHighlightTextColorProperty, this.GetStaticResource("PrimaryColor"));
            // The handler is attached once per control at creation and is never detached here.
            autoComplete.SuggestionItemSelected += suggestionItemSelected;
            autoComplete.SetValue(RadAutoComplete.SuggestionViewBackgroundColorProperty, Colors.WhiteSmoke);
            autoComplete.SetValue(RadAutoComplete.SuggestionViewHeightProperty, 200d);
            // Suggestions are matched against each item's Name property, which state and city
            // responses must expose.
            autoComplete.SetValue(RadAutoComplete.TextSearchPathProperty, "Name");
            autoComplete.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
            // Each call gets its own loading and no-results templates, so the state and city
            // fields show different placeholder views.
            autoComplete.SetValue(RadAutoComplete.LoadingTemplateProperty, loadingTemplate);
            autoComplete.SetValue(RadAutoComplete.NoResultsTemplateProperty, noResultsTemplate);
            return autoComplete;
        }

        /// <summary>
        /// Crea el contenedor con borde e icono de un campo del formulario.
        /// </summary>
        /// <param name="iconSource">Imagen del icono.</param>
        /// <param name="field">Control del campo.</param>
        /// <returns>Borde que contiene el campo</returns>
        private RadBorder CreateFieldBorder(string iconSource, View field)
        {
            // Icon comes first in the row and the field second, so the icon sits before the input.
            var icon = new Image();
            // The image source is obtained by calling the markup extension directly, with no
            // service provider.
            icon.SetValue(Image.SourceProperty, ((IMarkupExtension)new ImageResourceExtension { Source = iconSource }).ProvideValue(null));
            icon.SetValue(VisualElement.StyleProperty, this.GetStaticResource("IconText"));

            var container = new StackLayout();
            container.SetValue(VisualElement.StyleProperty, this.GetStaticResource("SignUpTextContainer"));
            container.Children.Add(icon);
            container.Children.Add(field);

            // The outer border carries the SignUpControlBorder style and makes up the visible
            // field frame.
            var border = new RadBorder();
            border.SetValue(VisualElement.StyleProperty, this.GetStaticResource("SignUpControlBorder"));
            border.Content = container;
            return border;
        }

        /// <summary>
        /// Obtiene un recurso del control o de la aplicación.
        /// </summary>
        /// <param name="key">Llave del recurso.</param>
        /// <returns>Recurso encontrado</returns>
        private object GetStaticResource(string key)
        {
            // Resources defined on this control take precedence over application-level ones with
            // the same key.
            if (this.Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            // The null check lets lookup fall through when no application instance exists.
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }

            // A missing key yields null, which callers pass straight to SetValue.
            return null;
        }

        #endregion

        #region Funciones

        #region Ubicación

        /// <summary>
        /// Someter a la busqueda. 
        /// </summary>
        /// <param name="sender">Control que origina el evento.</param>
        /// <param name="args">Argumentos del evento.</param>
        private async void UxCityRadAutoCompleteView_QuerySubmitted(object sender, QuerySubmittedEventArgs args)
        {
            ((RadAutoComplete)sender).ItemsSource = await this.GetCitySuggestions($"{args.Query}");
        }

        /// <summary>
        /// Obtener las ciudades
        /// </summary>
        /// <param name="searchQuery">Criterio de busqueda.</param>
        /// <returns>Listado de las ciudades</returns>
        public async Task<IList<CityResponse>> GetCitySuggestions(string searchQuery)
        {
            var cityBusiness = IoCContainer.Resolver<ICityService>();
            // When a state is selected, its Code becomes StateCode and narrows the search. With no
            // state selected, StateCode is null and cities are matched by name alone.
            var cityRequest = new CityRequest { Name = searchQuery, StateCode = uxDocumentSignUpControl.UxStateRadAutoCompleteView.SelectedItem != null ? ((StateResponse)uxDocumentSignUpControl.UxStateRadAutoCompleteView.SelectedItem).Code : null };

            // The service call is awaited, so the caller receives the list only after the service
            // responds.
            var response = await cityBusiness.GetCities(cityRequest);

            // Results are sorted by name into a new list. For example, cities returned as "Cali"
            // then "Bello" come back as "Bello", "Cali".
            return response.OrderBy(r => r.Name).ToList();
        }

        /// <summary>
        /// Funcion que permite buscar los departamentos.
        /// </summary>
        /// <param name="sender">Control que origina el evento.</param>
        /// <param name="args">Argumentos del evento.</param>
        private async void UxStateRadAutoCompleteView_Search(object sender, QuerySubmittedEventArgs args)
        {
            ((RadAutoComplete)sender).ItemsSource = await this.GetStateSuggestions($"{args.Query}");
        }

        /// <summary>
        /// Obtiene el listado de los Departamentos
        /// </summary>
        /// <param name="searchQuery">Criterio de busqueda.</param>
        /// <returns>Departamentos a cargar</returns>
        public async Task<IList<StateResponse>> GetStateSuggestions(string searchQuery)
        {
            // Resolved on each search, not cached.
            var stateBusiness = IoCContainer.Resolver<IStateService>();
            // State searches filter by name only.
            var stateRequest = new StateRequest { Name = searchQuery };
            var response = await stateBusiness.GetStates(stateRequest);

            // Sorted alphabetically by Name, as with cities.
            return response.OrderBy(r => r.Name).ToList();
        }

        /// <summary>
        /// Limpia el campo de ciudad al cambiar el departamento
        /// </summary>
        /// <param name="sender">Control que origina el evento.</param>
        /// <param name="args">Argumentos del evento.</param>
        private void UxStateRadAutoCompleteView_SuggestionItemSelected(object sender, SuggestionItemSelectedEventArgs args)
        {
            var stateAutoCompleteView = (RadAutoComplete)sender;
            // A null selection leaves the city field untouched.
            if (stateAutoCompleteView.SelectedItem != null)
            {
                // Clearing the city keeps a city from an earlier state from staying paired with a
                // newly chosen state.
                uxDocumentSignUpControl.UxCityRadAutoCompleteView.SelectedItem = null;
            }
        }

        /// <summary>
        /// Setear el departamento seleccionado al cambiar de ciudad
        /// </summary>
        /// <param name="sender">Control que origina el evento.</param>
        /// <param name="args">Argumentos del evento.</param>
        private void UxCityRadAutoCompleteView_SuggestionItemSelected(object sender, SuggestionItemSelectedEventArgs args)
        {
            // The sender is the city autocomplete, cast so its selected item can be read.
            var cityAutoCompleteView = (RadAutoComplete)sender;
            if (cityAutoCompleteView.SelectedItem != null)
            {
                // The city's State object is assigned as the state field's selection, so choosing
                // a city also fills in its state.
                uxDocumentSignUpControl.UxStateRadAutoCompleteView.SelectedItem = ((CityResponse)cityAutoCompleteView.SelectedItem).State;
            }
        }

        #endregion

        #endregion
    }
}
