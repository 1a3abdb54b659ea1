namespace TalvoDex.Mobile.Controls;

/// <summary>
/// Gap (missing from the first commit): the keyboard helper that the entries' return handlers call.
/// </summary>
public partial class SignUpBasicInformationAndAddressControl
{
    /// <summary>On "Next", moves the focus from <paramref name="entry"/> to the following entry of the form.</summary>
    private void HandleKeyboardActionButton(Entry entry, string action)
    {
        if (action != "Next")
            return;
        var entries = new List<Entry>();
        CollectEntries(Content, entries);
        var index = entries.IndexOf(entry);
        if (index >= 0 && index + 1 < entries.Count)
            entries[index + 1].Focus();
    }

    private static void CollectEntries(View? view, List<Entry> entries)
    {
        switch (view)
        {
            case Entry e: entries.Add(e); break;
            case Layout layout: foreach (var child in layout.Children) CollectEntries(child as View, entries); break;
            case ContentView cv: CollectEntries(cv.Content, entries); break;
            case Border b: CollectEntries(b.Content, entries); break;
        }
    }
}
