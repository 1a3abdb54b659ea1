using System;
using System.Collections.Generic;

using Evmeria.Core.IoC;

using Microsoft.AppCenter.Crashes;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;

using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Services;

namespace TalvoDex.Mobile.Controls;

public class PinchToZoomContainerControl : ContentView
{
    double _startScale;
    double _currentScale;
    double _startX, _startY;
    double _xOffset, _yOffset;
    readonly IApplicationMonitoringService _applicationMonitoringService;

    /// <summary>
    /// Gets or sets the minimum scale
    /// </summary>
    public double MinScale { get; set; } = 1;

    /// <summary>
    /// Gets or sets the maximum scale
    /// </summary>
    public double MaxScale { get; set; } = 4;

    public PinchToZoomContainerControl() : base()
    {
        _applicationMonitoringService = DependencyLocator.GetInstance<IApplicationMonitoringService>();
        var tapGestureRecognizer = new TapGestureRecognizer
        {
            NumberOfTapsRequired = 2
        };
        tapGestureRecognizer.Tapped += OnTapped;
        GestureRecognizers.Add(tapGestureRecognizer);

        var pinchGesture = new PinchGestureRecognizer();
        pinchGesture.PinchUpdated += OnPinchUpdated;
        GestureRecognizers.Add(pinchGesture);

        var panGesture = new PanGestureRecognizer();
        panGesture.PanUpdated += OnPanUpdated;
        GestureRecognizers.Add(panGesture);
    }

    protected override void OnSizeAllocated(double width, double height)
    {
        RestoreScaleValues();
        Content.AnchorX = Content.AnchorY = 0.5;
        base.OnSizeAllocated(width, height);
    }

    void RestoreScaleValues()
    {
        Content.ScaleTo(MinScale, 250, Easing.CubicInOut);
        Content.TranslateTo(0, 0, 250, Easing.CubicInOut);
        _currentScale = MinScale;
        _xOffset = Content.TranslationX = 0;
        _yOffset = Content.TranslationY = 0;
    }

    void OnTapped(object sender, EventArgs e)
    {
        if (Content.Scale > MinScale)
        {
            RestoreScaleValues();
            return;
        }
        StartScaling();
        ExecuteScaling(MaxScale, 0.5, 0.5);
        EndGesture();
    }

    private void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
    {
        switch (e.Status)
        {
            case GestureStatus.Started:
                StartScaling();
                break;
            case GestureStatus.Running:
                ExecuteScaling(e.Scale, e.ScaleOrigin.X, e.ScaleOrigin.Y);
                break;
            case GestureStatus.Completed:
                EndGesture();
                break;
        }
    }

    private void OnPanUpdated(object sender, PanUpdatedEventArgs e)
    {
        switch (e.StatusType)
        {
            case GestureStatus.Started:
                _startX = e.TotalX;
                _startY = e.TotalY;
                Content.AnchorX = Content.AnchorY = 0;
                break;
            case GestureStatus.Running:
                // Calculate the X and Y boundaries for the content from its scaled width and height.
                double boundsX = Content.Scale * Content.Width - Content.Width;
                Content.TranslationX = Math.Min(0, Math.Max(-boundsX, _xOffset + e.TotalX - _startX));
                double boundsY = Content.Scale * Content.Height - Content.Height;
                Content.TranslationY = Math.Min(0, Math.Max(-boundsY, _yOffset + e.TotalY - _startY));
                break;
            case GestureStatus.Completed:
                EndGesture();
                break;
        }
    }

    void StartScaling()
    {
        TrackZoomEvent();
        _startScale = Content.Scale;
        Content.AnchorX = Content.AnchorY = 0;
    }

    void ExecuteScaling(double scale, double x, double y)
    {
        // Calculate the scale.
        _currentScale += (scale - 1) * _startScale;
        _currentScale = Math.Max(MinScale, _currentScale);
        _currentScale = Math.Min(MaxScale, _currentScale);

        // This is the X render offset as dictated by ScaleOrigin
        double renderX = (Content.X + _xOffset) / Width;
        // The width as the scale origin will represent it
        double width = Width / (Content.Width * _startScale);
        // Based upon renderX, how much do we have to adjust to place the content within its bounds
        double deltaX = ((x - renderX) * width);
        // This is the Y render offset as dictated by ScaleOrigin
        double renderY = (Content.Y + _yOffset) / Height;
        // The height as the scale origin will represent it
        double height = Height / (Content.Height * _startScale);
        // Based upon renderY, how much do we have to adjust to place the content within its bounds
        double deltaY = ((y - renderY) * height);
        // The amount that we need to translate by to accommodate the scaling
        double translationDeltaX = _xOffset - (deltaX * Content.Width * (_currentScale - _startScale));
        double translationDeltaY = _yOffset - (deltaY * Content.Height * (_currentScale - _startScale));

        // Apply translation based on the change in origin
        Content.TranslationX = double.Clamp(translationDeltaX, -Content.Width * (_currentScale - 1), 0);
        Content.TranslationY = double.Clamp(translationDeltaY, -Content.Height * (_currentScale - 1), 0);

        // Apply scale factor
        Content.Scale = _currentScale;
    }

    void EndGesture()
    {
        _xOffset = Content.TranslationX;
        _yOffset = Content.TranslationY;
    }

    void TrackZoomEvent()
    {
        try
        {
            if (TrackZoom)
            {
                var productImage = ((TalvoDex.Mobile.Entity.ProductImage)(((ProductImage)Content.FindByName("UxProductImage")).BindingContext ?? new TalvoDex.Mobile.Entity.ProductImage("NOIMAGE", string.Empty, string.Empty, string.Empty, 0)));
                _applicationMonitoringService.TrackZoom(productImage);
            }
        }
        catch (Exception ex)
        {
            Crashes.TrackError(ex, new Dictionary<string, string> { { nameof(PinchToZoomContainerControl), nameof(TrackZoomEvent) } });
        }
    }

    /// <summary>
    /// Track if event should be tracked
    /// </summary>
    public bool TrackZoom { get; set; } = false;
}
