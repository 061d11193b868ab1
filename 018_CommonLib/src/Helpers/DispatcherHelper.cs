/*
 * Returns the application's dispatcher, or the calling thread's dispatcher when no application
 * exists.
 */
using System.Windows;
using System.Windows.Threading;

namespace CommonLib.Helpers
{
    public static class DispatcherHelper
    {
        public static Dispatcher Dispatcher => Application.Current?.Dispatcher ?? Dispatcher.CurrentDispatcher;
    }
}
