/*
 * A label that shows a fixed attribution line, set once in its constructor.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace Evmeria.Mobile.Core.Controls;

public class PoweredByLabel : Label
{
    public PoweredByLabel()
    {
        this.Text = $"Powered by LantaRia S.A.S";
    }
}
