/*
 * Serves as the main window's view model. It builds a FileManagerViewModel, registers it with the
 * navigation service as the Main region's context, and swaps the exposed ViewModel on every
 * navigation event. Licensing setup waits for InitializeAsync, which MainWindow calls once.
 */
using CommonLib.Models;
using CommonLib.Models.Navigations.Regions;
using CommonLib.Services.Interfaces;
using CommonLib.ViewModels;
using FileManagerLib.Services.Interface;
using FileManagerLib.ViewModels;
using LicensingLib.Services.Interfaces;
using System.Threading.Tasks;

namespace KeyFiles.ViewModels
{
    public sealed class MainWindowViewModel : AbstractBaseMainWindowViewModel
    {
        private readonly ILicensingManager _licensingManager;

        public MainWindowViewModel(
            IFileManagerService fileManagerService,
            IFileManagerDialogService fileManagerDialogService,
            INavigationService navigationService,
            IDriveManagerService driveManagerService,
            ILicensingManager licensingManager)
            : base(navigationService)
        {
            _licensingManager = licensingManager;
            // _viewModel and _navigationService are inherited; the file manager view model is
            // given the same navigation service, so its navigations raise OnNavigationEvent here.
            _viewModel = new FileManagerViewModel(fileManagerService, fileManagerDialogService, navigationService, driveManagerService);
            _navigationService.InitNavigationContext(_viewModel as NavigationAwareViewModel, RegionType.Main);
            _navigationService.OnNavigationEvent += OnNavigationEvent;
        }

        public async Task InitializeAsync()
        {
            // Awaited from MainWindow's DataContextChanged handler, so it starts on the UI thread
            // after the data context is assigned.
            await _licensingManager.InitializeLicensingManagerAsync(true);
        }

        private void OnNavigationEvent(object sender, NavigationContext context)
        {
            // Whatever view model the navigation context carries replaces the current one.
            ViewModel = context.ViewModel;
        }
    }
}
