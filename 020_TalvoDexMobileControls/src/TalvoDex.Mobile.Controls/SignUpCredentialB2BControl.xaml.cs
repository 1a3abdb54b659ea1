/*
 * Builds a sign-up form in code: email and confirmation, password and confirmation with strength
 * feedback, an optional agreement code, two switches and three policy links. Every bound value
 * comes from an ancestor's BindingContext through ContextBinding, so the control holds no form
 * state of its own. Focus and text events trim the emails and raise PasswordChanged, EmailChanged
 * and ConfirmEmailChanged so the host can validate. Tapping an eye icon toggles masking on its
 * password field.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Resources.Helpers;
using TalvoDex.Mobile.Services;
using System;
using System.Windows.Input;
using Telerik.Maui.Controls;

namespace TalvoDex.Mobile.Controls;

public partial class SignUpCredentialB2BControl : ContentView
{
	/// <summary>
	/// Bindings use this control as source and climb four Parent levels, so they resolve only when
	/// the control sits at least four levels below the element whose BindingContext holds these
	/// properties.
	/// </summary>
	private const string ContextPath = "Parent.Parent.Parent.Parent.BindingContext.";

	/// <summary>
	/// Source for every ContextBinding; it must be assigned before the first binding is built.
	/// </summary>
	private SignUpCredentialB2BControl uxCredentialSignUpControl;
	private Entry uxEmailRadEntry;
	private CustomEntryClipboardControl uxConfirmEmailRadEntry;
	private Entry uxPasswordRadEntry;
	private Image uxShowPwdImage;
	private Entry uxConfirmPasswordRadEntry;
	private Image uxShowConfirmPwdImage;
	private Entry uxAgreementCodeRadEntry;

	public SignUpCredentialB2BControl()
	{
		InitializeComponent();
	}

	private void InitializeComponent()
	{
		uxCredentialSignUpControl = this;

		var content = new StackLayout { Spacing = 5 };
		content.SetValue(VisualElement.StyleProperty, GetResource("SignUpContentSlideView"));

		uxEmailRadEntry = new Entry();
		ConfigureEntry(uxEmailRadEntry, Keyboard.Email);
		uxEmailRadEntry.SetBinding(Entry.PlaceholderProperty, ContextBinding("WatermarkTextUsername"));
		uxEmailRadEntry.SetBinding(Entry.TextProperty, ContextBinding("Email"));
		uxEmailRadEntry.Unfocused += uxEmailRadEntry_Unfocused;
		content.Children.Add(CreateFieldBorder("mail.png", uxEmailRadEntry));
		content.Children.Add(CreateValidationLabel("EmailNotValid", "El email ingresado no es valido"));

		uxConfirmEmailRadEntry = new CustomEntryClipboardControl();
		ConfigureEntry(uxConfirmEmailRadEntry, Keyboard.Email);
		uxConfirmEmailRadEntry.Placeholder = "Confirma tu Email";
		uxConfirmEmailRadEntry.SetBinding(Entry.TextProperty, ContextBinding("ConfirmEmail"));
		uxConfirmEmailRadEntry.Unfocused += uxConfirmEmailRadEntry_Unfocused;
		content.Children.Add(CreateFieldBorder("mail.png", uxConfirmEmailRadEntry));
		content.Children.Add(CreateValidationLabel("ConfirmEmailNotValid", "El correo de confirmación no coincide con el correo electrónico"));

		uxPasswordRadEntry = new Entry { IsPassword = true };
		ConfigureEntry(uxPasswordRadEntry, Keyboard.Default);
		uxPasswordRadEntry.Placeholder = "Contraseña";
		uxPasswordRadEntry.SetBinding(Entry.TextProperty, ContextBinding("Password"));
		uxPasswordRadEntry.TextChanged += uxPasswordRadEntry_TextChanged;
		uxShowPwdImage = CreateShowPasswordImage(ViewPasswordImageTapGestureRecognizer_Tapped);
		content.Children.Add(CreateFieldBorder("password_register.png", uxPasswordRadEntry, uxShowPwdImage));

		var strengthBar = new ProgressBar { Margin = new Thickness(0) };
		strengthBar.SetBinding(ProgressBar.ProgressProperty, ContextBinding("StrongPasswordLevel"));
		strengthBar.SetBinding(ProgressBar.ProgressColorProperty, ContextBinding("StrongBarPasswordColor"));
		content.Children.Add(strengthBar);

		var strengthLabel = new Label
		{
			Margin = new Thickness(0, -5, 0, 0),
			FontAttributes = FontAttributes.Bold,
			FontSize = 14
		};
		strengthLabel.SetBinding(Label.TextProperty, ContextBinding("StrongPasswordLabel"));
		content.Children.Add(strengthLabel);

		uxConfirmPasswordRadEntry = new Entry { IsPassword = true };
		ConfigureEntry(uxConfirmPasswordRadEntry, Keyboard.Default);
		uxConfirmPasswordRadEntry.Placeholder = "Confirmar contraseña";
		uxConfirmPasswordRadEntry.SetBinding(Entry.TextProperty, ContextBinding("ConfirmPassword"));
		uxShowConfirmPwdImage = CreateShowPasswordImage(ViewConfirmPasswordImageTapGestureRecognizer_Tapped);
		content.Children.Add(CreateFieldBorder("confirm_password.png", uxConfirmPasswordRadEntry, uxShowConfirmPwdImage));

		uxAgreementCodeRadEntry = new Entry();
		ConfigureEntry(uxAgreementCodeRadEntry, null);
		uxAgreementCodeRadEntry.Placeholder = "Código de Convenio";
		uxAgreementCodeRadEntry.SetBinding(Entry.TextProperty, ContextBinding("AgreementCode"));
		var agreementBorder = CreateFieldBorder("convenio.png", uxAgreementCodeRadEntry);
		agreementBorder.IsVisible = AppSettingsHelper.IsAgreementCodeEnabled;
		content.Children.Add(agreementBorder);

		content.Children.Add(new Label
		{
			Margin = new Thickness(0, -5, 0, 0),
			FontSize = 14,
			IsVisible = AppSettingsHelper.IsAgreementCodeEnabled,
			Text = "Si pertenece a una empresa, fondo de empleados y/o cooperativa ingrese el código de convenio para acceder a los beneficios exclusivos",
			TextColor = Colors.Blue
		});

		content.Children.Add(CreateSwitchRow("ReceivePromotionalCommunications", "Me gustaría recibir comunicaciones promocionales"));
		content.Children.Add(CreateSwitchRow("AcceptTerms", "Declaro que he leído y acepto la política de:"));

		var policies = new Grid();
		policies.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
		policies.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
		policies.RowDefinitions.Add(new RowDefinition(GridLength.Star));
		policies.Children.Add(CreatePolicyLink(0, AppResources.Policy_HabeasData, "HabeasDataCommand"));
		policies.Children.Add(CreatePolicyLink(1, AppResources.Policy_PrivacyPolicy, "PrivacyPolicyCommand"));
		policies.Children.Add(CreatePolicyLink(2, AppResources.Policy_TermsConditions, "TermsConditionsCommand"));
		content.Children.Add(policies);

		Content = content;
	}

	private Binding ContextBinding(string property)
	{
		return new Binding(ContextPath + property, source: uxCredentialSignUpControl);
	}

	private static object GetResource(string key)
	{
		return Application.Current.Resources[key];
	}

	private static object GetImage(string source)
	{
		IMarkupExtension extension = new ImageResourceExtension { Source = source };
		return extension.ProvideValue(null);
	}

	private static void ConfigureEntry(Entry entry, Keyboard keyboard)
	{
		entry.BackgroundColor = Colors.Transparent;
		entry.FontSize = 14;
		entry.HeightRequest = 40;
		entry.HorizontalOptions = LayoutOptions.FillAndExpand;
		// A null keyboard, as for the agreement code, leaves the entry's default keyboard.
		if (keyboard != null)
		{
			entry.Keyboard = keyboard;
		}
		entry.SetValue(Entry.PlaceholderColorProperty, GetResource("WatermarkTextColor"));
	}

	/// <summary>
	/// The icon is added first and the fields follow in order, so a password row lays out as icon,
	/// entry, eye image.
	/// </summary>
	private static RadBorder CreateFieldBorder(string iconSource, params View[] fields)
	{
		var container = new StackLayout();
		container.SetValue(VisualElement.StyleProperty, GetResource("SignUpTextContainer"));

		var icon = new Image();
		icon.SetValue(Image.SourceProperty, GetImage(iconSource));
		icon.SetValue(VisualElement.StyleProperty, GetResource("IconText"));
		container.Children.Add(icon);

		foreach (var field in fields)
		{
			container.Children.Add(field);
		}

		var border = new RadBorder();
		border.SetValue(VisualElement.StyleProperty, GetResource("SignUpControlBorder"));
		border.Content = container;
		return border;
	}

	private Label CreateValidationLabel(string visibleProperty, string text)
	{
		var label = new Label
		{
			Margin = new Thickness(0, -5, 0, 0),
			FontAttributes = FontAttributes.Bold,
			FontSize = 14,
			Text = text,
			TextColor = Colors.Red
		};
		label.SetBinding(VisualElement.IsVisibleProperty, ContextBinding(visibleProperty));
		return label;
	}

	/// <summary>
	/// Starts on blind.png to match an entry that begins masked.
	/// </summary>
	private static Image CreateShowPasswordImage(EventHandler<TappedEventArgs> tapped)
	{
		var image = new Image
		{
			Margin = new Thickness(0, 0, 10, 0),
			HorizontalOptions = LayoutOptions.End
		};
		image.SetValue(Image.SourceProperty, GetImage("blind.png"));
		image.SetValue(VisualElement.StyleProperty, GetResource("SmallImage"));

		var tap = new TapGestureRecognizer();
		tap.Tapped += tapped;
		image.GestureRecognizers.Add(tap);
		return image;
	}

	private StackLayout CreateSwitchRow(string toggledProperty, string text)
	{
		var row = new StackLayout { Orientation = StackOrientation.Horizontal };

		var toggle = new Switch();
		toggle.SetBinding(Switch.IsToggledProperty, ContextBinding(toggledProperty));
		toggle.SetValue(VisualElement.StyleProperty, GetResource("SignUpSwitch"));
		row.Children.Add(toggle);

		row.Children.Add(new Label
		{
			HorizontalOptions = LayoutOptions.StartAndExpand,
			Text = text,
			VerticalOptions = LayoutOptions.Center
		});
		return row;
	}

	private Label CreatePolicyLink(int row, string text, string commandProperty)
	{
		var link = new Label
		{
			Text = text,
			TextColor = Colors.Blue
		};
		Grid.SetRow(link, row);

		var tap = new TapGestureRecognizer();
		tap.SetBinding(TapGestureRecognizer.CommandProperty, ContextBinding(commandProperty));
		link.GestureRecognizers.Add(tap);
		return link;
	}

    public event EventHandler PasswordChanged;
    public event EventHandler EmailChanged;
    public event EventHandler ConfirmEmailChanged;
    private void uxPasswordRadEntry_TextChanged(object sender, TextChangedEventArgs e)
    {
        // Raised on every keystroke, unlike the email events, which fire only on focus loss.
        PasswordChanged?.Invoke(e, new EventArgs());
    }

    private void uxEmailRadEntry_Unfocused(object sender, FocusEventArgs e)
    {
        // Whitespace-only or empty input raises nothing and is left untrimmed.
        if(!string.IsNullOrWhiteSpace(uxEmailRadEntry.Text))
        {
            var _email = uxEmailRadEntry.Text.Trim();
            // Writing back the trimmed text also pushes it to the bound Email property.
            uxEmailRadEntry.Text = _email;
            EmailChanged?.Invoke(uxEmailRadEntry, new EventArgs());
        }
    }

    private void uxConfirmEmailRadEntry_Unfocused(object sender, FocusEventArgs e)
    {
        if (!string.IsNullOrWhiteSpace(uxConfirmEmailRadEntry.Text))
        {
            var _email = uxConfirmEmailRadEntry.Text.Trim();
            uxConfirmEmailRadEntry.Text = _email;
            ConfirmEmailChanged?.Invoke(!(uxEmailRadEntry.Text ?? string.Empty).ToLower().Equals(uxConfirmEmailRadEntry.Text.ToLower()), new EventArgs());
        }
    }

    private void ViewPasswordImageTapGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        // Unmasking shows show.png and remasking restores blind.png, so the icon always reflects
        // the current state.
        if (uxPasswordRadEntry.IsPassword)
        {
            uxPasswordRadEntry.IsPassword = false;
            uxShowPwdImage.Source = ImageSourceHelper.GetImageFromResource("show.png");
        }
        else
        {
            uxPasswordRadEntry.IsPassword = true;
            uxShowPwdImage.Source = ImageSourceHelper.GetImageFromResource("blind.png");
        }
    }

    private void ViewConfirmPasswordImageTapGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        if (uxConfirmPasswordRadEntry.IsPassword)
        {
            uxConfirmPasswordRadEntry.IsPassword = false;
            uxShowConfirmPwdImage.Source = ImageSourceHelper.GetImageFromResource("show.png");
        }
        else
        {
            uxConfirmPasswordRadEntry.IsPassword = true;
            uxShowConfirmPwdImage.Source = ImageSourceHelper.GetImageFromResource("blind.png");
        }
    }
}
