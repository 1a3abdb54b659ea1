/*
 * Builds the account page's view tree in code: contact labels bound to the selected address,
 * branch-office and address pickers, quota and balance rows, switches for promotions and terms,
 * and tappable policy links. Pickers and switches forward changes to their event handlers, and
 * both pickers are disabled while IsBusy or IsProcessing is true. Style keys resolve from page
 * resources first, then application resources.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using TalvoDex.Mobile.Services;
namespace TalvoDex.Mobile.Shared.Views;
public partial class MyAccountView : Evmeria.Mobile.Core.ContentPage
{
	[MemberNotNull(nameof(UxBranchOfficePicker))]
	[MemberNotNull(nameof(UxAddressPicker))]
	void InitializeComponent()
	{
		var namescope = global::Microsoft.Maui.Controls.Internals.NameScope.GetNameScope(this) ?? new global::Microsoft.Maui.Controls.Internals.NameScope();
		global::Microsoft.Maui.Controls.Internals.NameScope.SetNameScope(this, namescope);

		var resources = new ResourceDictionary();
		resources.Add("BranchOfficeDisplayNameConverter", new global::TalvoDex.Mobile.Converters.BranchOfficeDisplayNameConverter());
		Resources = resources;
		AutoBindViewModel = true;

		var mainLayout = new StackLayout();
		mainLayout.Children.Add(new global::Evmeria.Mobile.Core.Controls.BusyIndicatorControl());

		var contactGrid = new Grid
		{
			Margin = new Thickness(12, 20, 12, 0),
			ColumnSpacing = 5,
			RowSpacing = 10,
			RowDefinitions =
			{
				new RowDefinition { Height = GridLength.Auto },
				new RowDefinition { Height = GridLength.Auto },
				new RowDefinition { Height = GridLength.Auto },
				new RowDefinition { Height = GridLength.Auto }
			},
			ColumnDefinitions =
			{
				new ColumnDefinition { Width = new GridLength(20) },
				new ColumnDefinition { Width = GridLength.Auto },
				new ColumnDefinition { Width = GridLength.Auto }
			}
		};
		contactGrid.Add(CreateSmallImage("home.png"), 0, 0);
		contactGrid.Add(CreateSmallImage("phone.png"), 0, 1);
		contactGrid.Add(CreateSmallImage("mobile_register.png"), 0, 2);
		contactGrid.Add(CreateSmallImage("message.png"), 0, 3);
		contactGrid.Add(new Label
		{
			FontAttributes = FontAttributes.Bold,
			Text = "Dirección:",
			VerticalTextAlignment = TextAlignment.Center
		}, 1, 0);
		contactGrid.Add(new Label { FontAttributes = FontAttributes.Bold, Text = "Teléfono fijo:" }, 1, 1);
		contactGrid.Add(new Label { FontAttributes = FontAttributes.Bold, Text = "Teléfono móvil:" }, 1, 2);
		contactGrid.Add(new Label { FontAttributes = FontAttributes.Bold, Text = "Email:" }, 1, 3);

		var addressLabel = new Label();
		addressLabel.SetBinding(Label.TextProperty, "SelectedAddress.Address");
		contactGrid.Add(addressLabel, 2, 0);

		var phoneNumberLabel = new Label();
		phoneNumberLabel.SetBinding(Label.TextProperty, "SelectedAddress.PhoneNumber");
		contactGrid.Add(phoneNumberLabel, 2, 1);

		var mobileNumberLabel = new Label();
		mobileNumberLabel.SetBinding(Label.TextProperty, "SelectedAddress.MobileNumber");
		contactGrid.Add(mobileNumberLabel, 2, 2);

		var emailLabel = new Label { TextColor = Colors.Gray };
		emailLabel.SetBinding(Label.TextProperty, "SelectedAddress.Email");
		contactGrid.Add(emailLabel, 2, 3);

		mainLayout.Children.Add(contactGrid);

		var accountLayout = new StackLayout { Margin = new Thickness(12, 5, 12, 0) };
		accountLayout.Children.Add(new global::Telerik.Maui.Controls.RadBorder
		{
			BackgroundColor = Colors.LightGray,
			CornerRadius = new Thickness(9),
			HeightRequest = 5,
			HorizontalOptions = LayoutOptions.FillAndExpand
		});

		var storeLabel = new Label
		{
			Margin = new Thickness(0, 5, 0, 0),
			FontAttributes = FontAttributes.Bold
		};
		storeLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(".", source: FeaturesFlagService.DeliverySiteControl));
		storeLabel.SetValue(Label.TextProperty, GetStaticResource("StoreLabelText"));
		accountLayout.Children.Add(storeLabel);

		var branchOfficeGrid = new Grid();
		branchOfficeGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding(".", source: FeaturesFlagService.DeliverySiteControl));

		var branchOfficePicker = new Picker
		{
			StyleId = "UxBranchOfficePicker",
			HorizontalOptions = LayoutOptions.FillAndExpand,
			ItemDisplayBinding = new Binding(".", converter: (IValueConverter)GetStaticResource("BranchOfficeDisplayNameConverter"))
		};
		branchOfficePicker.SetValue(Picker.TitleProperty, GetStaticResource("StoreLabelText"));
		branchOfficePicker.SetBinding(Picker.ItemsSourceProperty, "BranchOffices");
		branchOfficePicker.SelectedIndexChanged += UxBranchOfficePicker_SelectedIndexChanged;
		branchOfficePicker.SetBinding(Picker.SelectedItemProperty, "SelectedBranchOffice");
		branchOfficePicker.SetValue(VisualElement.StyleProperty, GetStaticResource("PickerBase"));
		branchOfficePicker.Triggers.Add(CreateDisableTrigger(typeof(Picker), "IsBusy"));
		branchOfficePicker.Triggers.Add(CreateDisableTrigger(typeof(Picker), "IsProcessing"));
		namescope.RegisterName("UxBranchOfficePicker", branchOfficePicker);
		UxBranchOfficePicker = branchOfficePicker;

		var branchOfficeBorder = new global::Telerik.Maui.Controls.RadBorder
		{
			Padding = new Thickness(3),
			HorizontalOptions = LayoutOptions.FillAndExpand,
			Content = branchOfficePicker
		};
		branchOfficeBorder.SetValue(VisualElement.StyleProperty, GetStaticResource("PickerRadBorder"));
		branchOfficeGrid.Children.Add(branchOfficeBorder);

		var branchOfficeArrow = CreateSmallImage("downarrow.png");
		branchOfficeArrow.Margin = new Thickness(0, 0, 5, 0);
		branchOfficeArrow.HorizontalOptions = LayoutOptions.EndAndExpand;
		var branchOfficeTap = new TapGestureRecognizer();
		branchOfficeTap.Tapped += BranchOfficePickerImageTapGestureRecognizer_Tapped;
		branchOfficeArrow.GestureRecognizers.Add(branchOfficeTap);
		branchOfficeGrid.Children.Add(branchOfficeArrow);
		accountLayout.Children.Add(branchOfficeGrid);

		var addressesLabel = new Label
		{
			FontAttributes = FontAttributes.Bold,
			Text = "Mis direcciones"
		};
		addressesLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(".", source: FeaturesFlagService.DeliverySiteControl));
		accountLayout.Children.Add(addressesLabel);

		var addressGrid = new Grid();
		addressGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding(".", source: FeaturesFlagService.DeliverySiteControl));

		var addressPicker = new Picker
		{
			StyleId = "UxAddressPicker",
			Title = "Mis Direcciones",
			HorizontalOptions = LayoutOptions.FillAndExpand,
			ItemDisplayBinding = new Binding("Address")
		};
		addressPicker.SetBinding(Picker.ItemsSourceProperty, "Addresses");
		addressPicker.SelectedIndexChanged += UxAddressPicker_SelectedIndexChanged;
		addressPicker.SetBinding(Picker.SelectedItemProperty, "SelectedAddress");
		addressPicker.SetValue(VisualElement.StyleProperty, GetStaticResource("PickerBase"));
		addressPicker.Triggers.Add(CreateDisableTrigger(typeof(Picker), "IsBusy"));
		addressPicker.Triggers.Add(CreateDisableTrigger(typeof(Picker), "IsProcessing"));
		namescope.RegisterName("UxAddressPicker", addressPicker);
		UxAddressPicker = addressPicker;

		var addressBorder = new global::Telerik.Maui.Controls.RadBorder
		{
			Padding = new Thickness(3),
			HorizontalOptions = LayoutOptions.FillAndExpand,
			Content = addressPicker
		};
		addressBorder.SetValue(VisualElement.StyleProperty, GetStaticResource("PickerRadBorder"));
		addressGrid.Children.Add(addressBorder);

		var addressArrow = CreateSmallImage("downarrow.png");
		addressArrow.Margin = new Thickness(0, 0, 5, 0);
		addressArrow.HorizontalOptions = LayoutOptions.EndAndExpand;
		var addressTap = new TapGestureRecognizer();
		addressTap.Tapped += AddressPickerImageTapGestureRecognizer_Tapped;
		addressArrow.GestureRecognizers.Add(addressTap);
		addressGrid.Children.Add(addressArrow);
		accountLayout.Children.Add(addressGrid);

		var quotaGrid = new Grid
		{
			Margin = new Thickness(0, 5, 0, 0),
			RowSpacing = 5,
			RowDefinitions = { new RowDefinition(), new RowDefinition() },
			ColumnDefinitions =
			{
				new ColumnDefinition { Width = new GridLength(100) },
				new ColumnDefinition()
			}
		};
		quotaGrid.SetBinding(VisualElement.IsVisibleProperty, "Customer.BasicInformation.HasQuota");
		quotaGrid.Add(new Label { FontAttributes = FontAttributes.Bold, Text = "Cupo:" }, 0, 0);
		var customerQuotaLabel = new Label { FontAttributes = FontAttributes.Bold };
		customerQuotaLabel.SetBinding(Label.TextProperty, "CustomerQuota");
		quotaGrid.Add(customerQuotaLabel, 1, 0);
		quotaGrid.Add(new Label { FontAttributes = FontAttributes.Bold, Text = "Disponible:" }, 0, 1);
		var availableQuotaLabel = new Label { FontAttributes = FontAttributes.Bold };
		availableQuotaLabel.SetBinding(Label.TextProperty, "AvailableQuota");
		quotaGrid.Add(availableQuotaLabel, 1, 1);
		accountLayout.Children.Add(quotaGrid);

		var positiveBalanceGrid = new Grid
		{
			Margin = new Thickness(0, 5, 0, 0),
			BackgroundColor = Colors.Transparent,
			HorizontalOptions = LayoutOptions.FillAndExpand,
			RowDefinitions = { new RowDefinition() },
			ColumnDefinitions =
			{
				new ColumnDefinition { Width = new GridLength(100) },
				new ColumnDefinition()
			}
		};
		positiveBalanceGrid.SetBinding(VisualElement.IsVisibleProperty, "ShowPositiveBalance");
		positiveBalanceGrid.Add(new Label { FontAttributes = FontAttributes.Bold, Text = "Saldo a Favor:" }, 0, 0);
		var positiveBalanceLabel = new Label { FontAttributes = FontAttributes.Bold };
		positiveBalanceLabel.SetBinding(Label.TextProperty, "PositiveBalance");
		positiveBalanceGrid.Add(positiveBalanceLabel, 1, 0);
		accountLayout.Children.Add(positiveBalanceGrid);

		var giftBonusGrid = new Grid
		{
			Margin = new Thickness(0, 5, 0, 0),
			BackgroundColor = Colors.Transparent,
			HorizontalOptions = LayoutOptions.FillAndExpand,
			RowDefinitions = { new RowDefinition(), new RowDefinition() },
			ColumnDefinitions =
			{
				new ColumnDefinition { Width = new GridLength(100) },
				new ColumnDefinition { Width = GridLength.Auto },
				new ColumnDefinition { Width = GridLength.Star }
			}
		};
		giftBonusGrid.SetBinding(VisualElement.IsVisibleProperty, "ShowGiftBonusAmount");
		giftBonusGrid.Add(new Label { FontAttributes = FontAttributes.Bold, Text = "Bono Regalo:" }, 0, 0);
		var giftBonusLabel = new Label { FontAttributes = FontAttributes.Bold };
		giftBonusLabel.SetBinding(Label.TextProperty, "GiftBonusAmount");
		giftBonusGrid.Add(giftBonusLabel, 1, 0);
		var giftImage = CreateSmallImage("gift.png");
		giftImage.Margin = new Thickness(0);
		giftImage.HorizontalOptions = LayoutOptions.Start;
		giftImage.VerticalOptions = LayoutOptions.Start;
		giftBonusGrid.Add(giftImage, 2, 0);
		var giftBonusHintLabel = new Label
		{
			FontAttributes = FontAttributes.Bold,
			FontSize = 14,
			Text = "¡Para gastar en lo que más te guste!.",
			VerticalOptions = LayoutOptions.Start
		};
		Grid.SetColumnSpan(giftBonusHintLabel, 3);
		giftBonusGrid.Add(giftBonusHintLabel, 0, 1);
		accountLayout.Children.Add(giftBonusGrid);

		mainLayout.Children.Add(accountLayout);

		var promotionsLayout = new StackLayout { Margin = new Thickness(12, 5, 12, 0) };
		promotionsLayout.SetValue(VisualElement.StyleProperty, GetStaticResource("MyAccountPolicyContainer"));
		var promotionsSwitch = new Switch();
		promotionsSwitch.SetBinding(Switch.IsToggledProperty, "ReceivePromotionalCommunications");
		promotionsSwitch.SetValue(VisualElement.StyleProperty, GetStaticResource("SignUpSwitch"));
		promotionsSwitch.Toggled += ReceivePromotionalCommunicationsCustomer_Toggled;
		promotionsLayout.Children.Add(promotionsSwitch);
		promotionsLayout.Children.Add(new Label
		{
			HorizontalOptions = LayoutOptions.StartAndExpand,
			Text = "Me gustaría recibir comunicaciones promocionales",
			VerticalOptions = LayoutOptions.Center
		});
		mainLayout.Children.Add(promotionsLayout);

		var termsLayout = new StackLayout
		{
			Margin = new Thickness(12, 0, 12, 0),
			Orientation = StackOrientation.Horizontal
		};
		var termsSwitch = new Switch();
		termsSwitch.SetBinding(Switch.IsToggledProperty, "AcceptTerms");
		termsSwitch.SetValue(VisualElement.StyleProperty, GetStaticResource("SignUpSwitch"));
		termsSwitch.Toggled += AcceptTermsCustomer_Toggled;
		termsSwitch.VerticalOptions = LayoutOptions.Start;
		termsSwitch.Triggers.Add(CreateDisableTrigger(typeof(Switch), "AcceptTerms"));
		termsLayout.Children.Add(termsSwitch);
		termsLayout.Children.Add(new Label
		{
			FontAttributes = FontAttributes.Bold,
			HorizontalOptions = LayoutOptions.StartAndExpand,
			Text = "Declaro que he leído y acepto la política de:",
			TextColor = Colors.Black,
			VerticalOptions = LayoutOptions.Center
		});
		mainLayout.Children.Add(termsLayout);

		var policiesGrid = new Grid
		{
			Margin = new Thickness(12, 0, 12, 0),
			RowSpacing = 10,
			RowDefinitions =
			{
				new RowDefinition { Height = GridLength.Auto },
				new RowDefinition { Height = GridLength.Auto },
				new RowDefinition { Height = GridLength.Star }
			}
		};
		policiesGrid.Add(CreatePolicyLabel(global::TalvoDex.Mobile.Resources.AppResources.Policy_HabeasData, "HabeasDataCommand"), 0, 0);
		policiesGrid.Add(CreatePolicyLabel(global::TalvoDex.Mobile.Resources.AppResources.Policy_PrivacyPolicy, "PrivacyPolicyCommand"), 0, 1);
		policiesGrid.Add(CreatePolicyLabel(global::TalvoDex.Mobile.Resources.AppResources.Policy_TermsConditions, "TermsConditionsCommand"), 0, 2);
		mainLayout.Children.Add(policiesGrid);

		Content = new ScrollView { Content = mainLayout };
	}

	object GetStaticResource(string key)
	{
		if (Resources.TryGetValue(key, out var value))
			return value;
		// If Application.Current is null, the comparison is not true and the lookup falls through
		// to the throw.
		if (Application.Current?.Resources.TryGetValue(key, out value) == true)
			return value;
		throw new KeyNotFoundException($"StaticResource not found for key {key}");
	}

	Image CreateSmallImage(string source)
	{
		var image = new Image();
		image.SetValue(Image.SourceProperty, ((IMarkupExtension)new global::TalvoDex.Mobile.Resources.ImageResourceExtension { Source = source }).ProvideValue(null!));
		image.SetValue(VisualElement.StyleProperty, GetStaticResource("SmallImage"));
		return image;
	}

	/// <summary>
	/// Disables the element while the bound property matches "True".
	/// </summary>
	static DataTrigger CreateDisableTrigger(System.Type targetType, string path) =>
		new DataTrigger(targetType)
		{
			Binding = new Binding(path),
			Value = "True",
			Setters = { new Setter { Property = VisualElement.IsEnabledProperty, Value = false } }
		};

	static Label CreatePolicyLabel(string text, string commandPath)
	{
		var label = new Label
		{
			Text = text,
			TextColor = Colors.Blue
		};
		var tap = new TapGestureRecognizer();
		// The command path resolves against the label's inherited binding context.
		tap.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);
		label.GestureRecognizers.Add(tap);
		return label;
	}
}
