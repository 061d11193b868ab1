using CommonLib.DI;
using CommonLib.Models;
using CommonLib.Models.Navigations.Regions;
using CommonLib.Services.Interfaces;
using CommonLib.ViewModels;
using Microsoft.Extensions.DependencyInjection;

namespace Program.Tests.CommonLib;

public class NavigationServiceTests
{
    public class PageA(INavigationService navigationService) : NavigationAwareViewModel(navigationService)
    {
        public NavigationContext? ArrivedWith { get; private set; }
        public override void OnNavigatedTo(NavigationContext navigationContext) => ArrivedWith = navigationContext;
        public override void OnNavigatedFrom(NavigationContext navigationContext) => Left = true;
        public bool Left { get; private set; }
    }
    public class PageB(INavigationService navigationService) : PageA(navigationService);
    public class PageC(INavigationService navigationService) : PageA(navigationService);
    public class PlainPage : AbstractBaseViewModel;

    private readonly List<NavigationContext> _shown = [];
    private readonly INavigationService _navigation;

    public NavigationServiceTests()
    {
        var services = new ServiceCollection().RegisterCommonLibServices(isPackaged: false);
        services.AddTransient<PageA>().AddTransient<PageB>().AddTransient<PageC>().AddTransient<PlainPage>();
        _navigation = services.BuildServiceProvider().GetRequiredService<INavigationService>();
        _navigation.OnNavigationEvent += (_, context) => _shown.Add(context);
    }

    private Type Shown => _shown[^1].ViewModel!.GetType();

    [Fact]
    public void NavigatesBackAndForwardThroughTheViewModelsTheFactoryResolves()
    {
        _navigation.NavigateTo(typeof(PageA));
        _navigation.NavigateTo(typeof(PageB), new NavigationParameters { { "id", 7 } });
        _navigation.NavigateTo(typeof(PageC));

        _navigation.NavigateBack();
        Assert.Equal(typeof(PageB), Shown);
        Assert.Equal(7, ((PageA)_shown[^1].ViewModel!).ArrivedWith!.NavigationParameters!["id"]);
        Assert.True(_navigation.CanNavigateForward());

        _navigation.NavigateForward();
        Assert.Equal(typeof(PageC), Shown);
        Assert.False(_navigation.CanNavigateForward());

        _navigation.NavigateBack();
        _navigation.NavigateBack();
        Assert.Equal(typeof(PageA), Shown);
        Assert.False(_navigation.CanNavigateBack());
    }

    [Fact]
    public void NavigatingBackToATypeSkipsTheScreensAboveItAndKeepsThemForward()
    {
        _navigation.NavigateTo(typeof(PageA), new NavigationParameters { { "id", 7 } });
        _navigation.NavigateTo(typeof(PageB));
        _navigation.NavigateTo(typeof(PageC));
        _navigation.NavigateTo(typeof(PageB));

        _navigation.NavigateBack(typeof(PageA));
        Assert.Equal(typeof(PageA), Shown);
        Assert.Equal(7, ((PageA)_shown[^1].ViewModel!).ArrivedWith!.NavigationParameters!["id"]);
        Assert.False(_navigation.CanNavigateBack());

        _navigation.NavigateForward();
        Assert.Equal(typeof(PageB), Shown);
        _navigation.NavigateForward();
        Assert.Equal(typeof(PageC), Shown);
        _navigation.NavigateForward();
        Assert.Equal(typeof(PageB), Shown);
        Assert.False(_navigation.CanNavigateForward());
    }

    [Fact]
    public void TheScreenLeftIsTheOneShownEvenAfterAScreenThatIsNotNavigationAware()
    {
        _navigation.NavigateTo(typeof(PageA));
        _navigation.NavigateTo(typeof(PlainPage));
        _navigation.NavigateTo(typeof(PageB));
        _navigation.NavigateTo(typeof(PageC));
        _navigation.NavigateBack();
        Assert.Equal(typeof(PageB), Shown);

        var shownAgain = (PageA)_shown[^1].ViewModel!;
        _navigation.NavigateTo(typeof(PageA));
        Assert.True(shownAgain.Left);
    }

    [Fact]
    public void EachRegionKeepsItsOwnHistoryAndANewScreenDropsTheForwardOne()
    {
        _navigation.NavigateTo(typeof(PageA));
        _navigation.NavigateTo(typeof(PageB), regionType: RegionType.Dialog);
        Assert.False(_navigation.CanNavigateBack(RegionType.Dialog));
        _navigation.NavigateTo(typeof(PageC), regionType: RegionType.Dialog);
        Assert.Equal(RegionType.Dialog, _shown[^1].RegionType);
        Assert.False(_navigation.CanNavigateBack());

        _navigation.NavigateBack(RegionType.Dialog);
        Assert.Equal(typeof(PageB), Shown);
        _navigation.NavigateTo(typeof(PageA), regionType: RegionType.Dialog);
        Assert.False(_navigation.CanNavigateForward(RegionType.Dialog));
    }

    [Fact]
    public void ATypeTheFactoryCannotResolveFailsThroughTheCallback()
    {
        bool? succeeded = null;
        _navigation.NavigateTo(typeof(string), navCallback: ok => succeeded = ok);
        Assert.False(succeeded);
        Assert.Empty(_shown);
    }
}
