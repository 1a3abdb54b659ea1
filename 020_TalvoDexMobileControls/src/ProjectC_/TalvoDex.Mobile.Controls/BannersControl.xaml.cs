/*
 * Hosts a banner slider that a dispatcher timer, started in the constructor, advances every ten
 * seconds, wrapping from the last item to the first.
 */
namespace TalvoDex.Mobile.Controls;

using System;

using Microsoft.Maui.Controls;
using Telerik.Maui.Controls;

public partial class BannersControl : ContentView
{
    IDispatcherTimer _timer;

    public BannersControl()
	{
		InitializeComponent();
        TimerSlide();
    }

    void TimerSlide()
    {
        try
        {
            _timer = Application.Current.Dispatcher.CreateTimer();
            _timer.Interval = TimeSpan.FromSeconds(10);
            _timer.Tick += (s, e) =>
            {
                // Ticks do nothing with fewer than two items or no current item (index below
                // zero).
                if (uxSlideBanners.Items.Count > 1 && uxSlideBanners.CurrentIndex >= 0)
                {
                    //the elm is last so need to be the first after timer
                    if (uxSlideBanners.CurrentIndex + 1 >= uxSlideBanners.Items.Count)
                    {
                        // With 3 items at index 2, 2+1 >= 3, so it wraps to 0.
                        uxSlideBanners.CurrentIndex = 0;
                        return;
                    }
                    uxSlideBanners.CurrentIndex += 1;
                }
            };
            _timer.Start();


        } catch(Exception e)
        {

        }
    }
}
