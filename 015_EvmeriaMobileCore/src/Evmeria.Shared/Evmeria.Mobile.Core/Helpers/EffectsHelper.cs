/*
 * Runs endless attention animations on a view (bounce, bell swing and pulse), each cycle followed
 * by a pause. The methods are async void, so callers can't await them; any exception ends that
 * animation silently.
 */
using System;
using System.Threading.Tasks;

namespace Evmeria.Mobile.Core.Helpers;

public static class EffectsHelper
{
    private const uint Time = 100;

    /// <summary>
    /// After a 2 s wait, each cycle bounces twice, eight 100 ms steps (800 ms), then pauses 2 s.
    /// </summary>
    public static async void StartBouncingAnimation(View button)
    {
        try
        {
            await Task.Delay(2000);

            while (true) // infinite loop
            {
                await button.TranslateTo(0, -15, Time);

                await button.TranslateTo(0, 0, Time);

                await button.ScaleTo(1.1, Time);

                await button.ScaleTo(1, Time);

                await button.TranslateTo(0, -15, Time);

                await button.TranslateTo(0, 0, Time);

                await button.ScaleTo(1.1, Time);

                await button.ScaleTo(1, Time);

                await Task.Delay(2000);
            }
        }
        catch
        {
            //Effect doesn't apply if exists an error
        }
    }

    /// <summary>
    /// Each swing to −15° takes double time; one cycle is 100+200+100+200+100 = 700 ms, then a 2 s
    /// pause.
    /// </summary>
    public static async void StartBellSwingAnimation(View bell)
    {
        try
        {
            await Task.Delay(2000);

            while (true) // infinite loop
            {
                await bell.RotateTo(+15, Time);

                await bell.RotateTo(-15, Time * 2);

                await bell.RotateTo(+15, Time);

                await bell.RotateTo(-15, Time * 2);

                await bell.RotateTo(0, Time);

                await Task.Delay(2000);
            }
        }
        catch
        {
            //Effect doesn't apply if exists an error
        }
    }

    /// <summary>
    /// No initial wait; each 2 s cycle is 500 ms up, 500 ms down, 1 s rest.
    /// </summary>
    public static async void StartPulseAnimation(View button)
    {
        try
        {
            while (true) // infinite loop
            {
                await button.ScaleTo(1.2, Time * 5);

                await button.ScaleTo(1, Time * 5);

                await Task.Delay(1000);
            }
        }
        catch
        {
            //Effect doesn't apply if exists an error
        }
    }
}
