using CommonLib.ViewModels;
using System;
using System.Windows;

namespace MonitorUi
{
    public sealed partial class MainWindow2
    {
        private sealed partial class ViewModelFactories
        {
            /// <summary>
            /// The monitor has no service container: a view model asked for by type is built with
            /// its parameterless constructor.
            /// </summary>
            public AbstractBaseViewModel CreateNavigationViewModel(Type viewModelType)
            {
                return (AbstractBaseViewModel)Activator.CreateInstance(viewModelType)!;
            }

            public AbstractBaseViewModel CreateDialogViewModel(Type viewModelType)
            {
                return CreateNavigationViewModel(viewModelType);
            }
        }

        /// <summary>
        /// The window is the whole program, so closing it ends the application.
        /// </summary>
        private static void CompleteClosing()
        {
            Application.Current?.Shutdown();
        }
    }
}
