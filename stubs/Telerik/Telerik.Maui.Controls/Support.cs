// Stand-in for Telerik UI for .NET MAUI (assembly Telerik.Maui.Controls), written for TalvoDex.Mobile: helpers shared by the
// stand-in controls (only what the project uses, no drawing or layout). Not Telerik's code.
using System.Collections;
using System.Reflection;
using Microsoft.Maui.Controls;

namespace Telerik.Maui.Controls
{
    /// <summary>STAND-IN ONLY: short forms of BindableProperty.Create for the stand-in controls.</summary>
    public static class Bp
    {
        public static BindableProperty Create<TOwner, T>(string name, object? defaultValue = null, BindingMode mode = BindingMode.OneWay,
            BindableProperty.BindingPropertyChangedDelegate? changed = null)
            => BindableProperty.Create(name, typeof(T), typeof(TOwner), defaultValue, mode, propertyChanged: changed);

        /// <summary>Reads a dotted property path on an item ("Name", "State.Name"); the item itself when the path is empty.</summary>
        public static object? ReadPath(object? item, string? path)
        {
            if (item == null || string.IsNullOrEmpty(path) || path == ".") return item;
            object? cur = item;
            foreach (var part in path.Split('.'))
            {
                if (cur == null) return null;
                var p = cur.GetType().GetProperty(part, BindingFlags.Public | BindingFlags.Instance);
                if (p == null) return null;
                cur = p.GetValue(cur);
            }
            return cur;
        }

        public static string? DisplayText(object? item, string? path) => ReadPath(item, path)?.ToString();

        public static IReadOnlyList<object?> Items(IEnumerable? source) => source?.Cast<object?>().ToList() ?? new List<object?>();

        /// <summary>The item's view: the item itself when it is a view, else the template's content (ViewCell unwrapped) bound to the item.</summary>
        public static View? MakeItemView(object? item, DataTemplate? template, BindableObject container)
        {
            if (item is View v) return v;
            var dt = template is DataTemplateSelector sel ? sel.SelectTemplate(item!, container) : template;
            object? content = dt?.CreateContent() ?? new Label { Text = item?.ToString() };
            if (content is ViewCell cell) content = cell.View;
            if (content is not View view) return null;
            view.BindingContext = item;
            return view;
        }
    }
}
