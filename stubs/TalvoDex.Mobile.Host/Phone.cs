// Stand-in for the phone, written for TalvoDex.Mobile: Android starts the app through MauiProgram.CreateMauiApp(), draws
// its pages and passes on the user's taps. This console program does that part and nothing more: it starts the app, prints
// the page on top as text (its class and its visible labels, entries, buttons and list items) and reads the user's commands.
using System.Collections;
using Microsoft.Maui.Controls;

namespace TalvoDex.Mobile.Host;

public sealed class Phone
{
    private readonly TextWriter _out;
    private readonly MainLooper _main = new();

    /// <summary>The phone's main thread, where the app runs.</summary>
    public MainLooper Main => _main;

    /// <summary>What the user can type, as the phone prints it.</summary>
    public const string Commands = "commands: tap NAME-TEXT-OR-COMMAND | type NAME TEXT | enter NAME | pick NAME INDEX [NAME-TEXT-OR-COMMAND] | tab TITLE-OR-INDEX | link URL | browse NAME | network off|on | back | show | quit";

    public Phone(TextWriter output)
    {
        _out = output;
        HostBridge.AlertShown += alert => _out.WriteLine($"[alert] {alert.Title}: {alert.Message} [{alert.Accept}] [{alert.Cancel}]");
        HostBridge.ActionSheetShown += sheet => _out.WriteLine($"[actionsheet] {sheet.Title}: {string.Join(" | ", sheet.Buttons)}");
        HostBridge.Reported += (kind, text) => _out.WriteLine($"[{kind}] {text}");
    }

    public Application Start() => _main.RunAsync(() => Task.FromResult(StartOnMain())).GetAwaiter().GetResult();

    private Application StartOnMain()
    {
        // The phone's GPS fix (Bogotá), as a phone with location on reports it.
        Microsoft.Maui.Devices.Sensors.Geolocation.Current ??= new Microsoft.Maui.Devices.Sensors.Location(4.6097, -74.0817);
        // What Android's head registers before the app starts.
        DependencyService.Register<TalvoDex.Mobile.Services.IApiLevelOSService, MachineApiLevelOSService>();
        DependencyService.Register<TalvoDex.Mobile.Services.ISMSService, NoSmsRetrieverService>();
        DependencyService.Register<TalvoDex.Mobile.Services.IFirebaseAnalyticsService, NoAnalyticsService>();
        DependencyService.Register<TalvoDex.Mobile.Services.ICleverTapAnalyticsService, NoAnalyticsService>();
        DependencyService.Register<TalvoDex.Mobile.Services.Clevertap.IClevertapService, NoAnalyticsService>();
        DependencyService.Register<Evmeria.Mobile.Core.Interfaces.IPushNotificationService, NoPushNotificationService>();
        var app = TalvoDex.Mobile.App.MauiProgram.CreateMauiApp().CreateApplication();
        HostBridge.Start(app);
        return app;
    }

    /// <summary>Runs one command on the main thread; false when the user quits.</summary>
    public Task<bool> RunAsync(string line) => _main.RunAsync(() => RunOnMainAsync(line));

    private async Task<bool> RunOnMainAsync(string line)
    {
        var parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        // A name with spaces (an entry's placeholder) is written in quotes: type "Nombre de mi Lista" Asado
        if (line.Trim().Split(' ', 2) is [var verb, var rest] && rest.StartsWith('"') && rest.IndexOf('"', 1) is > 0 and var end)
            parts = new[] { verb, rest[1..end], rest[(end + 1)..].Trim() }.Where(p => p.Length > 0).ToArray();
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
            case "enter" when parts.Length > 1:
                // The keyboard's return (search) key.
                switch (Find(page, parts[1]))
                {
                    case SearchBar searchBar: searchBar.OnSearchButtonPressed(); break;
                    case Entry entry: entry.SendCompleted(); break;
                    default: _out.WriteLine($"[no entry named {parts[1]}]"); break;
                }
                break;
            case "type" when parts.Length > 2:
                // As a keyboard does, no more than the entry's MaxLength.
                // The entry takes the focus, the text, then loses the focus as the user moves on.
                switch (Find(page, parts[1]))
                {
                    case InputView input:
                        input.Focus();
                        input.Text = parts[2][..Math.Min(parts[2].Length, input.MaxLength)];
                        input.Unfocus();
                        break;
                    case DatePicker datePicker when DateTime.TryParse(parts[2], System.Globalization.CultureInfo.InvariantCulture, out var date):
                        datePicker.Date = date;
                        break;
                    case Telerik.Maui.Controls.RadDateTimePicker radDatePicker when DateTime.TryParse(parts[2], System.Globalization.CultureInfo.InvariantCulture, out var date):
                        radDatePicker.Date = date;
                        break;
                    default:
                        _out.WriteLine($"[no entry named {parts[1]}]");
                        break;
                }
                break;
            case "pick" when parts.Length > 2 && int.TryParse(parts[2].Split(' ', 2)[0], out var index):
                if (parts[2].Split(' ', 2) is [_, var what]) PickIn(page, parts[1], index, what.Trim());
                else Pick(page, parts[1], index);
                break;
            case "tab" when parts.Length > 1 && Tabs() is { } tabs:
                var tab = line.Trim()[4..].Trim();
                tabs.CurrentPage = tabs.Children.FirstOrDefault(p => p.Title == tab) ?? (int.TryParse(tab, out var i) && i < tabs.Children.Count ? tabs.Children[i] : tabs.CurrentPage);
                break;
            case "link" when parts.Length > 1:
                // A link the phone opens with the app, as Android's head hands it on.
                TalvoDex.Mobile.App.MauiProgram.HandleAppLink(parts[1]);
                break;
            case "browse" when parts.Length > 1:
                if (Find(page, parts[1]) is WebView web) await BrowseAsync(web);
                else _out.WriteLine($"[no web view named {parts[1]}]");
                break;
            case "network" when parts.Length > 1:
                Microsoft.Maui.Networking.Connectivity.SetNetworkAccess(parts[1] == "off" ? Microsoft.Maui.Networking.NetworkAccess.None : Microsoft.Maui.Networking.NetworkAccess.Internet);
                break;
            default:
                _out.WriteLine(Commands);
                return true;
        }

        await SettleAsync();
        Show();
        return true;
    }

    /// <summary>
    /// The web view loads its page as the phone's browser does: where the site redirects, the web view goes to the new
    /// address (Navigating, then Navigated unless the app cancels it); the last page's address and status are printed.
    /// </summary>
    private async Task BrowseAsync(WebView web)
    {
        using var http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
        var url = (web.Source as UrlWebViewSource)?.Url;
        for (var hops = 0; url is not null && hops < 10; hops++)
        {
            HttpResponseMessage response;
            try { response = await http.GetAsync(url); }
            catch (Exception ex) when (ex is HttpRequestException or TaskCanceledException or InvalidOperationException)
            {
                _out.WriteLine($"[web] {url}: {ex.Message}");
                web.SendNavigation(url, WebNavigationResult.Failure);
                return;
            }
            if (response.Headers.Location is not { } next)
            {
                _out.WriteLine($"[web] {url}: {(int)response.StatusCode}");
                return;
            }
            url = new Uri(new Uri(url), next).ToString();
            if (!web.SendNavigation(url)) return;
        }
    }

    /// <summary>Waits until what the phone shows has stayed the same for two seconds (at most twenty), as a user waits for the app.</summary>
    public static async Task SettleAsync()
    {
        var steady = 0;
        var screen = Render();
        for (var i = 0; i < 80 && steady < 8; i++)
        {
            await Task.Delay(250);
            var now = Render();
            steady = now == screen ? steady + 1 : 0;
            screen = now;
        }
    }

    public void Show() => _out.Write(Render());

    /// <summary>The page on top as text: its class and title, its tabs, its visible elements, then the open popups.</summary>
    private static string Render()
    {
        var text = new StringWriter();
        var page = HostBridge.CurrentPage;
        text.WriteLine($"== {page?.GetType().Name ?? "(no page)"} {page?.Title}");
        if (Tabs() is { } tabs)
        {
            text.WriteLine("  [tabs] " + string.Join(" | ", tabs.Children.Select(p => (ReferenceEquals(p, tabs.CurrentPage) ? "*" : string.Empty) + p.Title)));
        }
        if (page != null)
        {
            foreach (var element in Visible(page, inLists: false))
            {
                if (Describe(element) is { } line) text.WriteLine("  " + line);
            }
            foreach (var popup in OpenPopups(page))
            {
                foreach (var element in Visible(popup, inLists: false))
                {
                    if (Describe(element) is { } line) text.WriteLine("  (popup) " + line);
                }
            }
        }
        return text.ToString();
    }

    private static string? Describe(Element element)
    {
        var name = element.StyleId != null ? $"#{element.StyleId} " : string.Empty;
        return element switch
        {
            Button button => $"[button] {name}{button.Text}",
            ImageButton => $"[button] {name}",
            Switch toggle => $"[switch] {name}{(toggle.IsToggled ? "on" : "off")}",
            Telerik.Maui.Controls.RadCheckBox check => $"[check] {name}{(check.IsChecked == true ? "on" : "off")}",
            DatePicker datePicker => $"[date] {name}{datePicker.Date:yyyy-MM-dd}",
            WebView web => $"[web] {name}{(web.Source as UrlWebViewSource)?.Url}",
            Telerik.Maui.Controls.RadPdfViewer pdf => $"[pdf] {name}{pdf.Document?.Data.Length ?? 0} bytes {System.Text.Encoding.ASCII.GetString(pdf.Document?.Data.Take(8).ToArray() ?? [])}",
            Telerik.Maui.Controls.RadAutoComplete auto => $"[autocomplete] {name}{auto.Text} ({auto.Placeholder}: {string.Join(" | ", auto.GetSuggestions().Take(10).Select(i => Telerik.Maui.Controls.Bp.DisplayText(i, auto.TextSearchPath)))})",
            Telerik.Maui.Controls.RadListPicker listPicker => $"[listpicker] {name}{listPicker.GetDisplayText(listPicker.SelectedItem) ?? listPicker.Placeholder} ({string.Join(" | ", listPicker.GetItems().Select(listPicker.GetDisplayText))})",
            InputView input => $"[entry] {name}{input.Text}{(input is Entry { Placeholder: { } p } ? $" ({p})" : string.Empty)}",
            Label label => string.IsNullOrWhiteSpace(label.Text ?? label.FormattedText?.ToString()) ? null : $"[label] {name}{label.Text ?? label.FormattedText?.ToString()}",
            Telerik.Maui.Controls.RadComboBox combo => $"[combo] {name}{combo.GetDisplayText(combo.SelectedItem) ?? combo.Placeholder} ({string.Join(" | ", combo.GetItems().Select(combo.GetDisplayText))})",
            Picker picker => $"[picker] {name}{picker.GetDisplayText(picker.SelectedItem)} ({string.Join(" | ", (picker.ItemsSource?.Cast<object>() ?? picker.Items).Select(picker.GetDisplayText))})",
            Telerik.Maui.Controls.RadRatingBase rating => $"[rating] {name}{rating.Value}/{rating.ItemsCount}",
            Telerik.Maui.Controls.RadBadgeView badge => $"[badge] {name}{badge.BadgeText}",
            Telerik.Maui.Controls.RadSlideView slides => $"[slides] {name}{slides.Items.Count} (showing {slides.CurrentIndex})",
            ItemsView { EmptyView: View empty } items when items.GetItemViews().Count == 0 => $"[list] {name}(empty: {Text(empty)})",
            ItemsView items => $"[list] {name}{string.Join(" | ", items.GetItemViews().Take(20).Select(Text))}",
            View view when view.GestureRecognizers.OfType<TapGestureRecognizer>().Any() && name.Length > 0 => $"[tappable] {name}",
            _ => null
        };
    }

    /// <summary>The open popups over the page on top: those declared in that page or in a page that holds it, and those made in code (alerts).</summary>
    private static IEnumerable<Telerik.Maui.Controls.PopupBase> OpenPopups(Page? page)
    {
        static Page? PageOf(Element? element)
        {
            while (element != null && element is not Page) element = element.Parent;
            return element as Page;
        }

        var shown = new List<Element>();
        for (Element? e = page; e != null; e = e.Parent) shown.Add(e);
        return Telerik.Maui.Controls.PopupBase.OpenPopups
            .Where(p => PageOf(p) is not { } owner || shown.Contains(owner));
    }

    /// <summary>The tabbed page on the path to the page on top, unless a modal page covers it.</summary>
    private static TabbedPage? Tabs()
    {
        var app = Application.Current;
        Page? page = app?.MainPage?.Navigation.ModalStack.Count > 0 ? null : app?.MainPage;
        while (page is NavigationPage navigation) page = navigation.CurrentPage;
        return page as TabbedPage;
    }

    /// <summary>What a list item shows: the texts of its labels and buttons.</summary>
    private static string Text(View item)
        => string.Join(" ", new Element[] { item }.Concat(Visible(item)).Select(e => e switch
        {
            Label label => label.Text ?? label.FormattedText?.ToString(),
            Button button => button.Text,
            Telerik.Maui.Controls.RadComboBox combo => combo.GetDisplayText(combo.SelectedItem) ?? combo.Placeholder,
            InputView input => input.Text,
            _ => null
        }).Where(t => !string.IsNullOrWhiteSpace(t)));

    /// <summary>The visible elements under root; a list's items are shown on the list's line, but can still be tapped.</summary>
    private static IEnumerable<Element> Visible(Element root, bool inLists = true)
    {
        foreach (var child in root.LogicalChildren)
        {
            // A popup declared in a view is shown with the open popups, not in place.
            if (child is VisualElement { IsVisible: false } or Telerik.Maui.Controls.PopupBase) continue;
            yield return child;
            if (!inLists && child is ItemsView items)
            {
                // The list's header (banners, messages) is shown; its items are on the list's line.
                if (items is StructuredItemsView { HeaderView: { IsVisible: true } header })
                {
                    yield return header;
                    foreach (var inner in Visible(header, inLists)) yield return inner;
                }
                continue;
            }
            foreach (var inner in Visible(child, inLists)) yield return inner;
        }
    }

    /// <summary>An element of the open popups, the top one first, else of the page, by x:Name, else by its text.</summary>
    private static Element? Find(Page? page, string nameOrText)
    {
        var elements = OpenPopups(page).Reverse().SelectMany(p => Visible(p))
            .Concat(page == null ? [] : Visible(page)).ToList();
        // The view model member a property is bound to (a control's own bindings reach it through BindingContext.Member).
        bool BoundTo(BindableObject element, BindableProperty property) => HostBridge.BindingPath(element, property)?.Split('.').Last() == nameOrText;
        return elements.FirstOrDefault(e => e.StyleId == nameOrText)
           ?? elements.FirstOrDefault(e => e is Button b && b.Text == nameOrText || e is Label l && l.Text == nameOrText || e is Entry en && en.Placeholder == nameOrText)
           ?? elements.FirstOrDefault(e => Runs(page, e, nameOrText) || e is InputView input && BoundTo(input, InputView.TextProperty)
               || e is Switch toggle && BoundTo(toggle, Switch.IsToggledProperty)
               || e is Layout layout && BoundTo(layout, BindableLayout.ItemsSourceProperty)
               || e is Telerik.Maui.Controls.RadRatingBase rating && BoundTo(rating, Telerik.Maui.Controls.RadRatingBase.ValueProperty))
           // A view built in code keeps its x:Name only as the page's field.
           ?? page?.GetType().GetField(nameOrText, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public)?.GetValue(page) as Element;
    }

    /// <summary>True when the element (a button, or a view by its tap) runs the page's command of that name.</summary>
    private static bool Runs(Page? page, Element element, string commandName)
    {
        var command = page?.BindingContext?.GetType().GetProperty(commandName)?.GetValue(page.BindingContext);
        return command != null && (element is Button b && ReferenceEquals(b.Command, command)
            || element is View v && v.GestureRecognizers.OfType<TapGestureRecognizer>().Any(t => ReferenceEquals(t.Command, command)));
    }

    private void Tap(Page? page, string nameOrText)
    {
        if (!TapOn(Find(page, nameOrText))) _out.WriteLine($"[nothing to tap named {nameOrText}]");
    }

    /// <summary>Taps the element, else what holds it, else (a container) what it holds.</summary>
    private static bool TapOn(Element? element)
    {
        for (var current = element; current != null; current = current.Parent)
        {
            if (TryTap(current)) return true;
        }
        return element != null && Visible(element).Any(TryTap);
    }

    /// <summary>Taps, in one item of a list, the element named by x:Name or text, or the one that runs the page's command of that name.</summary>
    private void PickIn(Page? page, string name, int index, string what)
    {
        var target = Find(page, name) is ItemsView items && index >= 0 && index < items.GetItemViews().Count
            ? new Element[] { items.GetItemViews()[index] }.Concat(Visible(items.GetItemViews()[index]))
                .FirstOrDefault(e => e.StyleId == what || e is Button b && b.Text == what || e is Label l && l.Text == what || Runs(page, e, what))
            : null;
        if (!TapOn(target)) _out.WriteLine($"[nothing to tap named {what} in item {index} of {name}]");
    }

    /// <summary>Taps the element if it takes taps: a button, or a view with a tap gesture.</summary>
    private static bool TryTap(Element element)
    {
        switch (element)
        {
            case Button button:
                button.SendClicked();
                return true;
            case ImageButton imageButton:
                imageButton.SendClicked();
                return true;
            case Switch toggle:
                toggle.IsToggled = !toggle.IsToggled;
                return true;
            case RadioButton radio:
                // A tap checks a radio button, never unchecks it.
                radio.IsChecked = true;
                return true;
            case Telerik.Maui.Controls.RadCheckBox check:
                check.Toggle();
                return true;
            case View view when view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault() is { } tap:
                tap.SendTapped(view);
                return true;
            default:
                return false;
        }
    }

    private void Pick(Page? page, string name, int index)
    {
        var found = Find(page, name);
        if (found is ItemsView items && index >= 0 && index < items.GetItemViews().Count
            && new Element[] { items.GetItemViews()[index] }.Concat(Visible(items.GetItemViews()[index])).OfType<View>()
                .FirstOrDefault(v => v is RadioButton || v.GestureRecognizers.OfType<TapGestureRecognizer>().Any()) is { } target)
        {
            // The item's own tap handler (or its radio button) takes the tap, as on the phone.
            TryTap(target);
            return;
        }

        switch (found)
        {
            case Layout layout when BindableLayout.GetItemsSource(layout) != null && index >= 0 && index < layout.Children.Count:
                // An item of a bindable layout takes the tap as a tapped element does (its check box, its button).
                TapOn(layout.Children[index] as Element);
                break;
            case Telerik.Maui.Controls.RadSlideView slides:
                slides.CurrentIndex = index;
                slides.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault()?.SendTapped(slides);
                break;
            case CollectionView collection:
                collection.SelectItemAt(index);
                break;
            case ListView list:
                list.SelectItemAt(index);
                break;
            case Telerik.Maui.Controls.Compatibility.DataControls.RadListView radList:
                radList.SelectItemAt(index);
                break;
            case Picker picker:
                picker.SelectedIndex = index;
                break;
            case Telerik.Maui.Controls.RadComboBox combo:
                combo.SelectItemAt(index);
                break;
            case Telerik.Maui.Controls.RadAutoComplete autoComplete:
                autoComplete.SelectSuggestion(index);
                break;
            case Telerik.Maui.Controls.RadListPicker listPicker:
                listPicker.SelectItemAt(index);
                break;
            case Telerik.Maui.Controls.RadRatingBase rating:
                rating.Value = index;
                break;
            default:
                _out.WriteLine($"[no list named {name}]");
                break;
        }
    }
}
