/*
 * Contract for moving through a book by navigation type or key press; each call reports success as
 * a bool, and results are also raised through BookNavigated.
 */
using System.Threading.Tasks;

internal interface IBookNavigator : System.IDisposable
{
    event BookNavigator.NavigationHandler<BookNavigationEventArgs> BookNavigated;

    Task<bool> NavigateAsync(Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums.BookNavigationType navigationType);

    Task<bool> HandleKeyAsync(bool isShiftPressed, System.Windows.Input.Key key);
}
