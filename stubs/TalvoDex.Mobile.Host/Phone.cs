// Stand-in for the phone, written for TalvoDex.Mobile: Android starts the app through MauiProgram.CreateMauiApp(), draws
// its pages and passes on the user's taps. This console program does that part and nothing more: it starts the app, prints
// the page on top as text (its class and its visible labels, entries, buttons and list items) and reads the user's commands.
using System.Collections;
using Microsoft.Maui.Controls;

namespace TalvoDex.Mobile.Host;

public sealed class Phone
{
    private readonly TextWriter _out;

    public Phone(TextWriter output)
    {
        _out = output;
        HostBridge.AlertShown += alert => _out.WriteLine($"[alert] {alert.Title}: {alert.Message} [{alert.Accept}] [{alert.Cancel}]");
        HostBridge.ActionSheetShown += sheet => _out.WriteLine($"[actionsheet] {sheet.Title}: {string.Join(" | ", sheet.Buttons)}");
        HostBridge.Reported += (kind, text) => _out.WriteLine($"[{kind}] {text}");
    }

    public Application Start()
    {
        // What Android's head registers before the app starts.
        Evmeria.Core.IoC.DependencyLocator.Register(typeof(TalvoDex.Mobile.Services.IApiLevelOSService), typeof(MachineApiLevelOSService), Evmeria.Core.Shared.Enums.Lifespan.Singleton);
        DependencyService.Register<TalvoDex.Mobile.Services.ISMSService, NoSmsRetrieverService>();
        var app = TalvoDex.Mobile.App.MauiProgram.CreateMauiApp().CreateApplication();
        HostBridge.Start(app);
        return app;
    }

    /// <summary>Runs one command; false when the user quits.</summary>
    public async Task<bool> RunAsync(string line)
    {
        var parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return true;
        var page = HostBridge.CurrentPage;
        switch (parts[0].ToLowerInvariant())
        {
            case "quit":
                return false;
            case "show":
                break;
            case "back":
                await HostBridge.BackAsync();
                break;
            case "tap" when parts.Length > 1:
                Tap(page, line.Trim()[4..].Trim());
                break;
            case "type" when parts.Length > 2:
                if (Find(page, parts[1]) is InputView input) input.Text = parts[2];
                else _out.WriteLine($"[no entry named {parts[1]}]");
                break;
            case "pick" when parts.Length > 2 && int.TryParse(parts[2], out var index):
                Pick(page, parts[1], index);
                break;
            default:
                _out.WriteLine("commands: tap NAME-OR-TEXT | type NAME TEXT | pick NAME INDEX | back | show | quit");
                return true;
        }

        await SettleAsync();
        Show();
        return true;
    }

    /// <summary>Waits until the page on top has stayed the same for two seconds (at most twenty), as a user waits for the app.</summary>
    public static async Task SettleAsync()
    {
        var steady = 0;
        var page = HostBridge.CurrentPage;
        for (var i = 0; i < 80 && steady < 8; i++)
        {
            await Task.Delay(250);
            steady = ReferenceEquals(page, HostBridge.CurrentPage) ? steady + 1 : 0;
            page = HostBridge.CurrentPage;
        }
    }

    public void Show()
    {
        var page = HostBridge.CurrentPage;
        _out.WriteLine($"== {page?.GetType().Name ?? "(no page)"} {page?.Title}");
        if (page != null)
        {
            foreach (var element in Visible(page))
            {
                var text = Describe(element);
                if (text != null) _out.WriteLine("  " + text);
            }
        }
    }

    private static string? Describe(Element element)
    {
        var name = element.StyleId != null ? $"#{element.StyleId} " : string.Empty;
        return element switch
        {
            Button button => $"[button] {name}{button.Text}",
            ImageButton => $"[button] {name}",
            InputView input => $"[entry] {name}{input.Text}{(input is Entry { Placeholder: { } p } ? $" ({p})" : string.Empty)}",
            Label label => string.IsNullOrWhiteSpace(label.Text ?? label.FormattedText?.ToString()) ? null : $"[label] {name}{label.Text ?? label.FormattedText?.ToString()}",
            Picker picker => $"[picker] {name}{picker.SelectedItem} ({picker.Items.Count} items)",
            ItemsView items => $"[list] {name}{string.Join(" | ", items.GetItems().Take(20))}",
            View view when view.GestureRecognizers.OfType<TapGestureRecognizer>().Any() && name.Length > 0 => $"[tappable] {name}",
            _ => null
        };
    }

    private static IEnumerable<Element> Visible(Element root)
    {
        foreach (var child in root.LogicalChildren)
        {
            if (child is VisualElement { IsVisible: false }) continue;
            yield return child;
            foreach (var inner in Visible(child)) yield return inner;
        }
    }

    private static Element? Find(Page? page, string nameOrText)
        => page == null ? null : Visible(page).FirstOrDefault(e => e.StyleId == nameOrText)
           ?? Visible(page).FirstOrDefault(e => e is Button b && b.Text == nameOrText || e is Label l && l.Text == nameOrText);

    private void Tap(Page? page, string nameOrText)
    {
        var element = Find(page, nameOrText);
        for (var current = element; current != null; current = current.Parent)
        {
            switch (current)
            {
                case Button button:
                    button.SendClicked();
                    return;
                case ImageButton imageButton:
                    imageButton.SendClicked();
                    return;
                case View view when view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault() is { } tap:
                    tap.SendTapped(view);
                    return;
            }
        }

        _out.WriteLine($"[nothing to tap named {nameOrText}]");
    }

    private void Pick(Page? page, string name, int index)
    {
        switch (Find(page, name))
        {
            case CollectionView collection:
                collection.SelectItemAt(index);
                break;
            case ListView list:
                list.SelectItemAt(index);
                break;
            case Picker picker:
                picker.SelectedIndex = index;
                break;
            default:
                _out.WriteLine($"[no list named {name}]");
                break;
        }
    }
}
