using Evmeria.Core.Extensions;
using Evmeria.Mobile.Core.Enums;
using Evmeria.Mobile.Core.Helpers;
using System;
using System.Threading.Tasks;

using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Graphics.Converters;
using Microsoft.Maui.Graphics.Platform;
namespace Evmeria.Mobile.Core.Controls
{
	public partial class AlertControl : ContentView
	{
		#region Variables
		private const string _DEFAULTACCEPT = "Ok";

		private TaskCompletionSource<bool> _alertActionTaskCompletion;
		private Func<Task> _acceptCallbackFunc;
		private Func<Task> _cancelCallbackFunc;
		private Action _acceptCallbackAction;
		private Action _cancelCallbackAction;

		private bool _isClicking;
		#endregion

		#region Constructor
		public AlertControl() : this(null) { }

		public AlertControl(VisualElement parentElement)
		{
			InitializeComponent();

			uxAlertPopup.OutsideBackgroundColor = Color.FromRgba(100, 100, 100, 140);

			if (parentElement != null)
				uxAlertPopup.PlacementTarget = parentElement;
		}
		#endregion

		#region Methods
		public void SetParent(VisualElement parentElement)
		{
			uxAlertPopup.PlacementTarget = parentElement;
		}

		/// <summary>
		/// Function alert
		/// </summary>
		/// <param name="title">Alert title</param>
		/// <param name="message">Alert message</param>
		/// <param name="acceptButtonText">Text for accept button. DEFAULT: Ok</param>
		/// <param name="cancelButtonText">Text for cancel button. DEFAULT: null (In this case cancel button is hide)</param>
		/// <param name="alertType">Type of alert message</param>
		/// <param name="acceptCallback">Callback function for accept button</param>
		/// <param name="cancelCallback">Callback function for cancel button</param>
		/// <param name="alternativeImageSource">Alternative image source</param>
		/// <returns>Task that completes when the alert is closed</returns>
		public Task ShowFunctionAsync(string title, string message, string acceptButtonText = null,
			string cancelButtonText = null, AlertType alertType = AlertType.Information, Func<Task> acceptCallback = null,
			Func<Task> cancelCallback = null,ImageSource alternativeImageSource = null, TextAlignment textAlignment = TextAlignment.Center)
		{
			_acceptCallbackAction = null;
			_cancelCallbackAction = null;
			_acceptCallbackFunc = acceptCallback;
			_cancelCallbackFunc = cancelCallback;
			if (acceptButtonText == null)
				acceptButtonText = _DEFAULTACCEPT;

			SetupControl(title, message, acceptButtonText, cancelButtonText, alertType, alternativeImageSource,textAlignment);

			return _alertActionTaskCompletion.Task;
		}

		/// <summary>
		/// Action alert
		/// </summary>
		/// <param name="title">Alert title</param>
		/// <param name="message">Alert message</param>
		/// <param name="acceptButtonText">Text for accept button. DEFAULT: Ok</param>
		/// <param name="cancelButtonText">Text for cancel button. DEFAULT: null (In this case cancel button is hide)</param>
		/// <param name="alertType">Type of alert message</param>
		/// <param name="acceptCallback">Callback action for accept button</param>
		/// <param name="cancelCallback">Callback action for cancel button</param>
		/// <param name="alternativeImageSource">Alternative image source</param>
		/// <returns>Task that completes when the alert is closed</returns>
		public Task ShowActionAsync(string title, string message, string acceptButtonText = _DEFAULTACCEPT,
			string cancelButtonText = null, AlertType alertType = AlertType.Information, Action acceptCallback = null,
			Action cancelCallback = null, ImageSource alternativeImageSource = null, TextAlignment textAlignment = TextAlignment.Center)
		{
			_acceptCallbackFunc = null;
			_cancelCallbackFunc = null;
			_acceptCallbackAction = acceptCallback;
			_cancelCallbackAction = cancelCallback;

			SetupControl(title, message, acceptButtonText, cancelButtonText, alertType, alternativeImageSource, textAlignment);

			return _alertActionTaskCompletion.Task;
		}

		private void SetupControl(string title, string message, string acceptButtonText, string cancelButtonText, AlertType alertType, ImageSource alternativeImageSource, TextAlignment textAlignment)
		{
			_alertActionTaskCompletion = new TaskCompletionSource<bool>();
			_isClicking = false;

			uxTitleLabel.Text = title;
			uxMessageLabel.Text = message;
			uxMessageLabel.HorizontalTextAlignment = textAlignment;

			uxAcceptButton.Text = acceptButtonText;
			uxCancelButton.Text = cancelButtonText;
			uxCancelButton.IsVisible = !StringExtensions.IsNullOrEmpty(cancelButtonText);

			uxAlertPopup.IsOpen = true;

			SetIcon(alertType, alternativeImageSource);
		}

		private void SetIcon(AlertType alertType, ImageSource alternativeImageSource)
		{
			if (alertType == Evmeria.Mobile.Core.Enums.AlertType.Alternative)
				uxAlertIcon.Source = alternativeImageSource;
			else
			{
				// The first name declared for the value: the names after it are aliases, which Enum.GetName may return.
				string controlType = typeof(AlertType).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static).First(field => field.GetValue(null).Equals(alertType)).Name;
				ImageSource image = ImageSourceHelper.GetImageFromResource<AlertControl>($"Evmeria.Mobile.Core.Images.{controlType}.png");

				uxAlertIcon.Source = image;
			}
		}
		#endregion

		#region Events
		private async void uxAcceptButton_Clicked(object sender, EventArgs e)
		{
			if (_isClicking)
				return;

			_isClicking = true;
			uxAlertPopup.IsOpen = false;

			if (_acceptCallbackFunc != null)
				await _acceptCallbackFunc.Invoke();

			if (_acceptCallbackAction != null)
				_acceptCallbackAction.Invoke();

			_alertActionTaskCompletion.TrySetResult(true);
		}

		private async void uxCancelButton_Clicked(object sender, EventArgs e)
		{
			if (_isClicking)
				return;

			_isClicking = true;
			uxAlertPopup.IsOpen = false;

			if(_cancelCallbackFunc != null)
				await _cancelCallbackFunc.Invoke();

			if (_cancelCallbackAction != null)
				_cancelCallbackAction.Invoke();

			_alertActionTaskCompletion.TrySetResult(true);
		}
		#endregion
	}
}
