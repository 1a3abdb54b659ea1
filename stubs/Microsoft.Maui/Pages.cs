// Stand-in for .NET MAUI (Microsoft.Maui.Controls): pages, navigation stacks, Shell and Application with its lifecycle. No drawing or layout; written for TalvoDex.Mobile.
using System.Collections.ObjectModel;
using System.Windows.Input;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls
{
    public interface INavigation
    {
        IReadOnlyList<Page> ModalStack { get; }
        IReadOnlyList<Page> NavigationStack { get; }
        void InsertPageBefore(Page page, Page before);
        Task<Page?> PopAsync();
        Task<Page?> PopAsync(bool animated);
        Task<Page?> PopModalAsync();
        Task<Page?> PopModalAsync(bool animated);
        Task PopToRootAsync();
        Task PopToRootAsync(bool animated);
        Task PushAsync(Page page);
        Task PushAsync(Page page, bool animated);
        Task PushModalAsync(Page page);
        Task PushModalAsync(Page page, bool animated);
        void RemovePage(Page page);
    }

    /// <summary>A page's navigation: the nearest NavigationPage's stack, and the application's modal stack.</summary>
    internal sealed class PageNavigation : INavigation
    {
        private readonly Page _owner;
        public PageNavigation(Page owner) { _owner = owner; }

        private NavigationPage? Nav
        {
            get
            {
                for (Element? e = _owner; e != null; e = e.Parent)
                    if (e is NavigationPage np) return np;
                return null;
            }
        }

        private NavigationPage RequireNav() => Nav ?? throw new InvalidOperationException("PushAsync is not supported globally on Android, please use a NavigationPage.");
        private static Application App => Application.Current ?? throw new InvalidOperationException("No Application.Current.");

        public IReadOnlyList<Page> ModalStack => Application.Current?.ModalPages ?? (IReadOnlyList<Page>)Array.Empty<Page>();
        public IReadOnlyList<Page> NavigationStack => Nav?.Stack ?? (IReadOnlyList<Page>)Array.Empty<Page>();
        public void InsertPageBefore(Page page, Page before) => RequireNav().InsertPageBeforeCore(page, before);
        public Task<Page?> PopAsync() => PopAsync(true);
        public Task<Page?> PopAsync(bool animated) => RequireNav().PopAsync(animated);
        public Task<Page?> PopModalAsync() => PopModalAsync(true);
        public Task<Page?> PopModalAsync(bool animated) => App.PopModal();
        public Task PopToRootAsync() => PopToRootAsync(true);
        public Task PopToRootAsync(bool animated) => RequireNav().PopToRootAsync(animated);
        public Task PushAsync(Page page) => PushAsync(page, true);
        public Task PushAsync(Page page, bool animated) => RequireNav().PushAsync(page, animated);
        public Task PushModalAsync(Page page) => PushModalAsync(page, true);
        /// <summary>
        /// The animated flag is ignored and the modal is shown at once with an already completed
        /// task; in .NET MAUI the modal push can animate.
        /// </summary>
        public Task PushModalAsync(Page page, bool animated) => App.PushModal(page);
        public void RemovePage(Page page) => RequireNav().RemovePageCore(page);
    }

    public class Page : VisualElement
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(Page), null);
        public static readonly BindableProperty IconImageSourceProperty = BindableProperty.Create(nameof(IconImageSource), typeof(ImageSource), typeof(Page), null);
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(Page), default(Thickness));
        public static readonly BindableProperty IsBusyProperty = BindableProperty.Create(nameof(IsBusy), typeof(bool), typeof(Page), false);
        public static readonly BindableProperty BackgroundImageSourceProperty = BindableProperty.Create(nameof(BackgroundImageSource), typeof(ImageSource), typeof(Page), null);

        private bool _shown;

        public Page() { Navigation = new PageNavigation(this); }

        public string? Title { get => (string?)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public ImageSource? IconImageSource { get => (ImageSource?)GetValue(IconImageSourceProperty); set => SetValue(IconImageSourceProperty, value); }
        public Thickness Padding { get => (Thickness)GetValue(PaddingProperty)!; set => SetValue(PaddingProperty, value); }
        public bool IsBusy { get => (bool)GetValue(IsBusyProperty)!; set => SetValue(IsBusyProperty, value); }
        public ImageSource? BackgroundImageSource { get => (ImageSource?)GetValue(BackgroundImageSourceProperty); set => SetValue(BackgroundImageSourceProperty, value); }
        public IList<ToolbarItem> ToolbarItems { get; } = new List<ToolbarItem>();
        public INavigation Navigation { get; }

        /// <summary>True while the page is on screen (between Appearing and Disappearing).</summary>
        public bool IsShown => _shown;

        public event EventHandler? Appearing;
        public event EventHandler? Disappearing;
        public event EventHandler? LayoutChanged;
        public event EventHandler<NavigatedToEventArgs>? NavigatedTo;

        protected virtual void OnAppearing() { }
        protected virtual void OnDisappearing() { }
        protected virtual bool OnBackButtonPressed() => false;
        protected virtual void LayoutChildren(double x, double y, double width, double height) { }

        /// <summary>The system back button: returns true when the page handled it.</summary>
        public bool SendBackButtonPressed() => OnBackButtonPressed();

        internal virtual Page? VisibleChild => null;

        internal void SendAppearing()
        {
            if (_shown) return;
            _shown = true;
            OnAppearing();
            Appearing?.Invoke(this, EventArgs.Empty);
            Application.Current?.OnPageAppearing(this);
            SendLoaded();
            LayoutChanged?.Invoke(this, EventArgs.Empty);
            NavigatedTo?.Invoke(this, new NavigatedToEventArgs());
            VisibleChild?.SendAppearing();
        }

        internal void SendDisappearing()
        {
            if (!_shown) return;
            VisibleChild?.SendDisappearing();
            _shown = false;
            OnDisappearing();
            Disappearing?.Invoke(this, EventArgs.Empty);
            Application.Current?.OnPageDisappearing(this);
        }

        public Task DisplayAlert(string? title, string? message, string cancel) => HostBridge.ShowAlert(this, title, message, null, cancel);
        public Task<bool> DisplayAlert(string? title, string? message, string? accept, string cancel) => HostBridge.ShowAlert(this, title, message, accept, cancel);
        public Task DisplayAlertAsync(string? title, string? message, string cancel) => DisplayAlert(title, message, cancel);
        public Task<bool> DisplayAlertAsync(string? title, string? message, string? accept, string cancel) => DisplayAlert(title, message, accept, cancel);
        public Task<string?> DisplayActionSheet(string? title, string? cancel, string? destruction, params string[] buttons) => HostBridge.ShowActionSheet(this, title, cancel, destruction, buttons);
        /// <summary>
        /// The maxLength and keyboard arguments are ignored in this stub and never reach
        /// HostBridge.ShowPrompt; in .NET MAUI they limit the entry's length and choose its
        /// keyboard.
        /// </summary>
        public Task<string?> DisplayPromptAsync(string title, string message, string accept = "OK", string cancel = "Cancel", string? placeholder = null, int maxLength = -1, Keyboard? keyboard = null, string initialValue = "")
            => HostBridge.ShowPrompt(this, title, message, accept, cancel, placeholder, initialValue);
    }


    public class NavigatedToEventArgs : EventArgs { }

    public class ToolbarItem : Element
    {
        public string? Text { get; set; }
        public ImageSource? IconImageSource { get; set; }
        public ICommand? Command { get; set; }
        public object? CommandParameter { get; set; }
        public event EventHandler? Clicked;
        public void SendClicked() { Clicked?.Invoke(this, EventArgs.Empty); if (Command?.CanExecute(CommandParameter) == true) Command.Execute(CommandParameter); }
    }

    public class TemplatedPage : Page
    {
        public static readonly BindableProperty ControlTemplateProperty = BindableProperty.Create(nameof(ControlTemplate), typeof(ControlTemplate), typeof(TemplatedPage), null);
        public ControlTemplate? ControlTemplate { get => (ControlTemplate?)GetValue(ControlTemplateProperty); set => SetValue(ControlTemplateProperty, value); }
    }

    [ContentProperty(nameof(Content))]
    public class ContentPage : TemplatedPage
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ContentPage), null,
            propertyChanged: (b, o, n) => { var e = (Element)b; if (o is Element oe) e.RemoveLogicalChild(oe); if (n is Element ne) e.AddLogicalChild(ne); });
        public static readonly BindableProperty HideSoftInputOnTappedProperty = BindableProperty.Create(nameof(HideSoftInputOnTapped), typeof(bool), typeof(ContentPage), false);
        public View? Content { get => (View?)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public bool HideSoftInputOnTapped { get => (bool)GetValue(HideSoftInputOnTappedProperty)!; set => SetValue(HideSoftInputOnTappedProperty, value); }
    }

    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(Page page) { Page = page; }
        public Page Page { get; }
    }

    /// <summary>A stack of pages: push, pop, pop to root, insert and remove; Appearing/Disappearing follow the top page while shown.</summary>
    public class NavigationPage : Page
    {
        public static readonly BindableProperty HasNavigationBarProperty = BindableProperty.CreateAttached("HasNavigationBar", typeof(bool), typeof(NavigationPage), true);
        public static readonly BindableProperty HasBackButtonProperty = BindableProperty.CreateAttached("HasBackButton", typeof(bool), typeof(NavigationPage), true);
        public static readonly BindableProperty TitleViewProperty = BindableProperty.CreateAttached("TitleView", typeof(View), typeof(NavigationPage), null);
        public static readonly BindableProperty BackButtonTitleProperty = BindableProperty.CreateAttached("BackButtonTitle", typeof(string), typeof(NavigationPage), null);
        public static readonly BindableProperty BarBackgroundColorProperty = BindableProperty.Create(nameof(BarBackgroundColor), typeof(Color), typeof(NavigationPage), null);
        public static readonly BindableProperty BarTextColorProperty = BindableProperty.Create(nameof(BarTextColor), typeof(Color), typeof(NavigationPage), null);
        public static readonly BindableProperty CurrentPageProperty = BindableProperty.Create(nameof(CurrentPage), typeof(Page), typeof(NavigationPage), null);

        private readonly List<Page> _stack = new();

        public NavigationPage() { }
        public NavigationPage(Page root) { PushCore(root); }

        public static bool GetHasNavigationBar(BindableObject page) => (bool)page.GetValue(HasNavigationBarProperty)!;
        public static void SetHasNavigationBar(BindableObject page, bool value) => page.SetValue(HasNavigationBarProperty, value);
        public static bool GetHasBackButton(BindableObject page) => (bool)page.GetValue(HasBackButtonProperty)!;
        public static void SetHasBackButton(BindableObject page, bool value) => page.SetValue(HasBackButtonProperty, value);
        public static View? GetTitleView(BindableObject b) => (View?)b.GetValue(TitleViewProperty);
        public static void SetTitleView(BindableObject b, View? value) => b.SetValue(TitleViewProperty, value);
        public static string? GetBackButtonTitle(BindableObject b) => (string?)b.GetValue(BackButtonTitleProperty);
        public static void SetBackButtonTitle(BindableObject b, string? value) => b.SetValue(BackButtonTitleProperty, value);

        public Color? BarBackgroundColor { get => (Color?)GetValue(BarBackgroundColorProperty); set => SetValue(BarBackgroundColorProperty, value); }
        public Color? BarTextColor { get => (Color?)GetValue(BarTextColorProperty); set => SetValue(BarTextColorProperty, value); }
        public Page? CurrentPage => _stack.Count > 0 ? _stack[^1] : null;
        public Page? RootPage => _stack.Count > 0 ? _stack[0] : null;
        internal IReadOnlyList<Page> Stack => _stack;
        internal override Page? VisibleChild => CurrentPage;

        public event EventHandler<NavigationEventArgs>? Pushed;
        public event EventHandler<NavigationEventArgs>? Popped;
        public event EventHandler<NavigationEventArgs>? PoppedToRoot;

        private void PushCore(Page page)
        {
            _stack.Add(page);
            AddLogicalChild(page);
            OnPropertyChanged(nameof(CurrentPage));
        }

        public Task PushAsync(Page page) => PushAsync(page, true);
        /// <summary>
        /// The animated flag is ignored and the returned task is already complete, since pages
        /// change at once; in .NET MAUI the push can animate, and the task finishes when navigation
        /// ends.
        /// </summary>
        public Task PushAsync(Page page, bool animated)
        {
            var old = CurrentPage;
            if (IsShown) old?.SendDisappearing();
            PushCore(page);
            if (IsShown) page.SendAppearing();
            Pushed?.Invoke(this, new NavigationEventArgs(page));
            return Task.CompletedTask;
        }

        public Task<Page?> PopAsync() => PopAsync(true);
        /// <summary>
        /// The animated flag is ignored and the task is already complete, with the popped page as
        /// its result; in .NET MAUI the pop can animate before the task finishes.
        /// </summary>
        public Task<Page?> PopAsync(bool animated)
        {
            if (_stack.Count <= 1) return Task.FromResult<Page?>(null);
            var top = _stack[^1];
            if (IsShown) top.SendDisappearing();
            _stack.RemoveAt(_stack.Count - 1);
            RemoveLogicalChild(top);
            OnPropertyChanged(nameof(CurrentPage));
            if (IsShown) CurrentPage?.SendAppearing();
            Popped?.Invoke(this, new NavigationEventArgs(top));
            return Task.FromResult<Page?>(top);
        }

        public Task PopToRootAsync() => PopToRootAsync(true);
        public Task PopToRootAsync(bool animated)
        {
            if (_stack.Count <= 1) return Task.CompletedTask;
            if (IsShown) CurrentPage?.SendDisappearing();
            while (_stack.Count > 1)
            {
                var p = _stack[^1];
                _stack.RemoveAt(_stack.Count - 1);
                RemoveLogicalChild(p);
            }
            OnPropertyChanged(nameof(CurrentPage));
            if (IsShown) CurrentPage?.SendAppearing();
            PoppedToRoot?.Invoke(this, new NavigationEventArgs(RootPage!));
            return Task.CompletedTask;
        }

        internal void InsertPageBeforeCore(Page page, Page before)
        {
            var i = _stack.IndexOf(before);
            if (i < 0) throw new ArgumentException("before must be in the navigation stack", nameof(before));
            _stack.Insert(i, page);
            AddLogicalChild(page);
        }

        internal void RemovePageCore(Page page)
        {
            if (ReferenceEquals(page, CurrentPage)) { _ = PopAsync(false); return; }
            if (_stack.Remove(page)) RemoveLogicalChild(page);
        }

        protected override bool OnBackButtonPressed()
        {
            if (CurrentPage?.SendBackButtonPressed() == true) return true;
            if (_stack.Count > 1) { _ = PopAsync(); return true; }
            return false;
        }
    }

    public abstract class MultiPage<T> : Page where T : Page
    {
        private T? _current;
        protected MultiPage()
        {
            var children = new ObservableCollection<T>();
            children.CollectionChanged += (s, e) =>
            {
                if (e.OldItems != null) foreach (T p in e.OldItems) { RemoveLogicalChild(p); if (ReferenceEquals(p, _current)) CurrentPage = children.FirstOrDefault(); }
                if (e.NewItems != null) foreach (T p in e.NewItems) AddLogicalChild(p);
                if (_current == null && children.Count > 0) CurrentPage = children[0];
            };
            Children = children;
        }

        public IList<T> Children { get; }

        public T? CurrentPage
        {
            get => _current;
            set
            {
                if (ReferenceEquals(_current, value)) return;
                var old = _current;
                if (IsShown) old?.SendDisappearing();
                OnPropertyChanging(nameof(CurrentPage));
                _current = value;
                OnPropertyChanged(nameof(CurrentPage));
                if (IsShown) value?.SendAppearing();
                OnCurrentPageChanged();
                CurrentPageChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal override Page? VisibleChild => _current;
        protected override bool OnBackButtonPressed() => _current?.SendBackButtonPressed() ?? false;
        public event EventHandler? CurrentPageChanged;
        protected virtual void OnCurrentPageChanged() { }
    }

    [ContentProperty(nameof(Children))]
    public class TabbedPage : MultiPage<Page>
    {
        public static readonly BindableProperty BarBackgroundColorProperty = BindableProperty.Create(nameof(BarBackgroundColor), typeof(Color), typeof(TabbedPage), null);
        public static readonly BindableProperty BarTextColorProperty = BindableProperty.Create(nameof(BarTextColor), typeof(Color), typeof(TabbedPage), null);
        public static readonly BindableProperty SelectedTabColorProperty = BindableProperty.Create(nameof(SelectedTabColor), typeof(Color), typeof(TabbedPage), null);
        public static readonly BindableProperty UnselectedTabColorProperty = BindableProperty.Create(nameof(UnselectedTabColor), typeof(Color), typeof(TabbedPage), null);
        public Color? BarBackgroundColor { get => (Color?)GetValue(BarBackgroundColorProperty); set => SetValue(BarBackgroundColorProperty, value); }
        public Color? BarTextColor { get => (Color?)GetValue(BarTextColorProperty); set => SetValue(BarTextColorProperty, value); }
        public Color? SelectedTabColor { get => (Color?)GetValue(SelectedTabColorProperty); set => SetValue(SelectedTabColorProperty, value); }
        public Color? UnselectedTabColor { get => (Color?)GetValue(UnselectedTabColorProperty); set => SetValue(UnselectedTabColorProperty, value); }
    }

    public enum FlyoutBehavior { Disabled, Flyout, Locked }

    public abstract class BaseShellItem : Element
    {
        public string? Title { get; set; }
        public string? Route { get; set; }
        public ImageSource? Icon { get; set; }
    }

    [ContentProperty(nameof(Content))]
    public class ShellContent : BaseShellItem
    {
        private Page? _page;
        public DataTemplate? ContentTemplate { get; set; }
        public object? Content { get; set; }

        /// <summary>The page shown for this item (made from ContentTemplate on first use).</summary>
        public Page? GetOrCreatePage()
        {
            if (_page != null) return _page;
            _page = Content as Page ?? ContentTemplate?.CreateContent() as Page;
            if (_page != null) AddLogicalChild(_page);
            return _page;
        }
    }

    /// <summary>Shell with ShellContent items; the first item's page is shown. Routes go to items by Route.</summary>
    [ContentProperty(nameof(Items))]
    public class Shell : Page
    {
        public static readonly BindableProperty FlyoutBehaviorProperty = BindableProperty.CreateAttached("FlyoutBehavior", typeof(FlyoutBehavior), typeof(Shell), FlyoutBehavior.Flyout);
        public static readonly BindableProperty NavBarIsVisibleProperty = BindableProperty.CreateAttached("NavBarIsVisible", typeof(bool), typeof(Shell), true);
        public static readonly BindableProperty TabBarIsVisibleProperty = BindableProperty.CreateAttached("TabBarIsVisible", typeof(bool), typeof(Shell), true);

        private ShellContent? _current;

        public Shell()
        {
            var items = new ObservableCollection<BaseShellItem>();
            items.CollectionChanged += (s, e) => { if (e.NewItems != null) foreach (BaseShellItem i in e.NewItems) AddLogicalChild(i); };
            Items = items;
        }

        public static Shell? Current => Application.Current?.MainPage as Shell;
        public IList<BaseShellItem> Items { get; }
        public FlyoutBehavior FlyoutBehavior { get => (FlyoutBehavior)GetValue(FlyoutBehaviorProperty)!; set => SetValue(FlyoutBehaviorProperty, value); }
        public static FlyoutBehavior GetFlyoutBehavior(BindableObject b) => (FlyoutBehavior)b.GetValue(FlyoutBehaviorProperty)!;
        public static void SetFlyoutBehavior(BindableObject b, FlyoutBehavior v) => b.SetValue(FlyoutBehaviorProperty, v);
        public static void SetNavBarIsVisible(BindableObject b, bool v) => b.SetValue(NavBarIsVisibleProperty, v);
        public static void SetTabBarIsVisible(BindableObject b, bool v) => b.SetValue(TabBarIsVisibleProperty, v);

        public Page? CurrentPage => (_current ??= Items.OfType<ShellContent>().FirstOrDefault())?.GetOrCreatePage();
        internal override Page? VisibleChild => CurrentPage;

        public Task GoToAsync(string route) => GoToAsync(route, true);
        /// <summary>
        /// A route matching no ShellContent Route, compared without leading slashes and ignoring
        /// case, does nothing here and gives a completed task; .NET MAUI Shell throws for a route
        /// it cannot resolve. The animate flag is ignored.
        /// </summary>
        public Task GoToAsync(string route, bool animate)
        {
            var target = Items.OfType<ShellContent>().FirstOrDefault(i => string.Equals(i.Route, route.TrimStart('/'), StringComparison.OrdinalIgnoreCase));
            if (target == null || ReferenceEquals(target, _current)) return Task.CompletedTask;
            if (IsShown) CurrentPage?.SendDisappearing();
            _current = target;
            if (IsShown) CurrentPage?.SendAppearing();
            return Task.CompletedTask;
        }
    }

    /// <summary>The application: Current, MainPage, Resources, modal stack, lifecycle and app links.</summary>
    public class Application : Element, IResourcesProvider, IApplication
    {
        private Page? _mainPage;
        private ResourceDictionary? _resources;
        private readonly List<Page> _modal = new();

        public Application()
        {
            Current = this;
            NameScope.SetNameScope(this, new NameScope());
        }

        public static Application? Current { get; set; }

        public Page? MainPage
        {
            get => _mainPage;
            set
            {
                if (ReferenceEquals(_mainPage, value)) return;
                var old = _mainPage;
                // As in MAUI, a new main page replaces the window's content, modal pages included.
                if (IsStarted) (_modal.Count > 0 ? _modal[^1] : old)?.SendDisappearing();
                foreach (var modal in _modal) RemoveLogicalChild(modal);
                _modal.Clear();
                if (old != null) RemoveLogicalChild(old);
                OnPropertyChanging(nameof(MainPage));
                _mainPage = value;
                if (value != null) AddLogicalChild(value);
                OnPropertyChanged(nameof(MainPage));
                if (IsStarted) value?.SendAppearing();
            }
        }

        public ResourceDictionary Resources
        {
            get => _resources ??= new ResourceDictionary();
            set { _resources = value; OnPropertyChanged(nameof(Resources)); }
        }
        public bool IsResourcesCreated => _resources != null;
        internal override ResourceDictionary? ResourcesIfCreated => _resources;

        public AppTheme UserAppTheme { get; set; }
        public AppTheme RequestedTheme => UserAppTheme == AppTheme.Unspecified ? AppTheme.Light : UserAppTheme;
        /// <summary>
        /// Fixed at Light in this stub, so RequestedTheme is Light unless UserAppTheme is set; in
        /// .NET MAUI this reports the device's current theme, which can be Dark.
        /// </summary>
        public AppTheme PlatformAppTheme => AppTheme.Light;

        public event EventHandler<Page>? PageAppearing;
        public event EventHandler<Page>? PageDisappearing;
        public event EventHandler<ModalPushedEventArgs>? ModalPushed;
        public event EventHandler<ModalPoppedEventArgs>? ModalPopped;

        /// <summary>True after the host started the app (OnStart ran).</summary>
        public bool IsStarted { get; private set; }

        internal IReadOnlyList<Page> ModalPages => _modal;

        protected virtual void OnStart() { }
        protected virtual void OnSleep() { }
        protected virtual void OnResume() { }
        protected virtual void OnAppLinkRequestReceived(Uri uri) { }
        public void SendOnAppLinkRequestReceived(Uri uri) => OnAppLinkRequestReceived(uri);

        internal void SendStart()
        {
            OnStart();
            IsStarted = true;
            (_modal.Count > 0 ? _modal[^1] : _mainPage)?.SendAppearing();
        }

        internal void SendSleep()
        {
            OnSleep();
            (_modal.Count > 0 ? _modal[^1] : _mainPage)?.SendDisappearing();
        }

        internal void SendResume()
        {
            OnResume();
            (_modal.Count > 0 ? _modal[^1] : _mainPage)?.SendAppearing();
        }

        internal void OnPageAppearing(Page p) => PageAppearing?.Invoke(this, p);
        internal void OnPageDisappearing(Page p) => PageDisappearing?.Invoke(this, p);

        private readonly HashSet<Page> _overlays = new();

        /// <summary>Shows a modal page; an overlay (a toolkit popup's holder) leaves the page below it shown, as a dialog does.</summary>
        internal Task PushModal(Page page, bool overlay = false)
        {
            var below = _modal.Count > 0 ? _modal[^1] : _mainPage;
            if (overlay) _overlays.Add(page);
            else if (IsStarted) below?.SendDisappearing();
            _modal.Add(page);
            AddLogicalChild(page);
            if (IsStarted) page.SendAppearing();
            ModalPushed?.Invoke(this, new ModalPushedEventArgs(page));
            return Task.CompletedTask;
        }

        internal Task<Page?> PopModal()
        {
            if (_modal.Count == 0) return Task.FromResult<Page?>(null);
            var top = _modal[^1];
            if (IsStarted) top.SendDisappearing();
            _modal.RemoveAt(_modal.Count - 1);
            RemoveLogicalChild(top);
            var below = _modal.Count > 0 ? _modal[^1] : _mainPage;
            if (!_overlays.Remove(top) && IsStarted) below?.SendAppearing();
            ModalPopped?.Invoke(this, new ModalPoppedEventArgs(top));
            return Task.FromResult<Page?>(top);
        }
    }

    public class ModalPushedEventArgs : EventArgs { public ModalPushedEventArgs(Page modal) { Modal = modal; } public Page Modal { get; } }
    public class ModalPoppedEventArgs : EventArgs { public ModalPoppedEventArgs(Page modal) { Modal = modal; } public Page Modal { get; } }
}
