/*
 * Main window that wires the update monitor view model to navigation and dialog services and
 * controls when monitoring starts and stops. The constructor configures the logger, builds both
 * services from cached factory delegates, and sets the view model as DataContext. Monitoring
 * starts only after the first render. Closing the window, or a close request from the view model,
 * stops monitoring before the window finishes closing.
 */
using CommonLib.Helpers;
using CommonLib.Services;
using CommonLib.ViewModels;
using Zaltaria.NLogger;
using System;
using System.Windows;
using System.Windows.Threading;

namespace MonitorUi
{
    public sealed partial class MainWindow2 : Window
    {
        [Serializable]
        private sealed partial class ViewModelFactories
        {
            /// <summary>
            /// Cached delegate shared by every window instance, created once on first construction.
            /// </summary>
            public static Func<Type, AbstractBaseViewModel>? navigationFactory;

            public static Func<Type, AbstractBaseViewModel>? dialogFactory;

            public static readonly ViewModelFactories Instance = new ViewModelFactories();
        }

        private readonly UpdateMonitorViewModel viewModel;

        public MainWindow2()
        {
            // The logger's static settings are assigned before InitializeComponent, so they are in
            // place before any later logging.
            NLogger.APP_NAME = "UpdateMonitor";
            NLogger.UDP_PORT = "42541";
            InitializeComponent();
            // The `??=`-style expression builds the delegate only when the static field is still
            // null and reuses it afterwards.
            var navigationService = new NavigationService(ViewModelFactories.navigationFactory ?? (ViewModelFactories.navigationFactory = new Func<Type, AbstractBaseViewModel>(ViewModelFactories.Instance.CreateNavigationViewModel)));
            var dialogService = new DialogService(ViewModelFactories.dialogFactory ?? (ViewModelFactories.dialogFactory = new Func<Type, AbstractBaseViewModel>(ViewModelFactories.Instance.CreateDialogViewModel)), navigationService);
            viewModel = new UpdateMonitorViewModel(dialogService, navigationService);
            // Lets the view model ask this window to close.
            viewModel.RegisterCloseHandler(OnCloseRequested);
            DataContext = viewModel;

            ContentRendered += MainWindow_ContentRendered;
            Closed += MainWindow_Closed;
        }

        private void MainWindow_ContentRendered(object? sender, EventArgs e)
        {
            // Queues the start at Background priority so it runs after the rendered window has
            // been handled.
            DispatcherHelper.Dispatcher.BeginInvoke(StartMonitor, DispatcherPriority.Background);
        }

        private void MainWindow_Closed(object? sender, EventArgs e)
        {
            NLogger.Info("Window is closing");
            // Stops monitoring before CompleteClosing runs.
            viewModel.StopMonitoring();
            CompleteClosing();
        }

        private void OnCloseRequested(object? sender, EventArgs e)
        {
            NLogger.Info("Closing the Update Monitor app");
            // Invoke moves Close onto the window's dispatcher thread, because the request can be
            // raised from the receive loop after an await.
            Dispatcher.Invoke(Close);
        }

        private void StartMonitor()
        {
            viewModel.StartMonitoring();
        }
    }
}
