using System.Windows.Input;

namespace Evmeria.Mobile.Core.Behaviors;

/// <summary>
/// Gap (missing from the first commit; NotificationsView's rows use it): a tap on the row runs the Command of the view
/// model of <see cref="ElementSender"/> (the page), with the row's item as its parameter.
/// </summary>
public class RowTappedEventBehavior : Behavior<View>
{
    public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(RowTappedEventBehavior));
    public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(RowTappedEventBehavior));

    public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
    public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }
    public VisualElement ElementSender { get; set; }
    public Color TappedColor { get; set; }

    protected override void OnAttachedTo(View row)
    {
        base.OnAttachedTo(row);
        BindingContext = ElementSender?.BindingContext;
        var tap = new TapGestureRecognizer();
        tap.Tapped += (_, _) =>
        {
            if (Command?.CanExecute(row.BindingContext) == true) Command.Execute(row.BindingContext);
        };
        row.GestureRecognizers.Add(tap);
    }
}
