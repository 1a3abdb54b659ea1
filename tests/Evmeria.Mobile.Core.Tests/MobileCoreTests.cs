using Evmeria.Core.IoC;
using Evmeria.Core.Mvvm;
using Evmeria.Core.Proxy;
using Evmeria.Mobile.Core.Interfaces;
using Evmeria.Mobile.Core.Services;
using Evmeria.Mobile.Core.Tests.ViewModels;
using Evmeria.Mobile.Core.Tests.Views;
using Xunit;

namespace Evmeria.Mobile.Core.Tests.Views
{
    public class HomeView : Evmeria.Mobile.Core.ContentPage
    {
        public HomeView() => AutoBindViewModel = true;
    }

    public class DetailView : Evmeria.Mobile.Core.ContentPage
    {
        public DetailView() => AutoBindViewModel = true;
    }
}

namespace Evmeria.Mobile.Core.Tests.ViewModels
{
    public class HomeViewModel : MobileViewModelBase
    {
        public INavigationParameters? Received { get; private set; }
        public INavigationParameters? ReturnedWith { get; private set; }

        public override void NavigateParameters(INavigationParameters navigationParameters) => Received = navigationParameters;

        public override Task NavigationBack(INavigationParameters navigationParameters)
        {
            ReturnedWith = navigationParameters;
            return Task.CompletedTask;
        }
    }

    public class DetailViewModel : MobileViewModelBase
    {
        public bool Closed { get; private set; }

        public override Task OnViewClosingAsync()
        {
            Closed = true;
            return Task.CompletedTask;
        }
    }
}

namespace Evmeria.Mobile.Core.Tests
{
    public class MobileCoreTests
    {
        static MobileCoreTests()
        {
            var app = new Microsoft.Maui.Controls.Application();
            DependencyLoader.Instance.Init(new[] { typeof(NavigationService), typeof(OperationProxy), typeof(MobileCoreTests) });
        }

        [Fact]
        public async Task Navigation_GivesParametersToTheRootViewModel_AndRaisesClosingAndBack()
        {
            var navigation = DependencyLocator.GetInstance<INavigationService>();
            navigation.Init(new[] { typeof(HomeView) });

            navigation.SetRootPage(nameof(HomeView), navigationParameters: new NavigationParameters { ["Category"] = "Bebidas" });
            var root = Assert.IsType<NavigationPage>(Microsoft.Maui.Controls.Application.Current!.MainPage);
            var home = Assert.IsType<HomeView>(root.RootPage);
            var homeViewModel = home.GetViewModel<HomeViewModel>();
            Assert.Equal("Bebidas", homeViewModel.Received!.GetValue<string>("Category"));

            await navigation.NavigateToAsync(nameof(DetailView));
            var detail = Assert.IsType<DetailView>(root.Navigation.NavigationStack[^1]);
            await navigation.PopAsync(new NavigationParameters { ["Saved"] = true });

            Assert.True(detail.GetViewModel<DetailViewModel>().Closed);
            Assert.True(homeViewModel.ReturnedWith!.GetValue<bool>("Saved"));
            Assert.Same(home, root.Navigation.NavigationStack[^1]);
        }
    }
}
