/*
 * Counts button presses, sets the button text with singular or plural wording, and announces the
 * new text to screen readers.
 */
using Microsoft.Maui.Accessibility;

namespace TalvoDex.Mobile.App;

public partial class MainPage : ContentPage
{
    int count = 0;

    public MainPage()
    {
        InitializeComponent();
    }
    
    void OnCounterClicked(object sender, EventArgs e)
    {
        count++;

        if (count == 1)
            CounterBtn.Text = $"Clicked {count} time";
        else
            CounterBtn.Text = $"Clicked {count} times";

        SemanticScreenReader.Announce(CounterBtn.Text);
    }
}
