/*
 * Runs an action so that no exception escapes: one overload discards it and the other passes it to
 * an optional callback. A null action does nothing.
 */
namespace CommonLib.Helpers;

public static class ActionHelper
{
    public static void SafeInvoke(Action action)
    {
        try
        {
            action?.Invoke();
        }
        catch
        {
            // ignored
        }
    }
    public static void SafeInvoke(Action action, Action<Exception> onError)
    {
        try
        {
            action?.Invoke();
        }
        catch (Exception ex)
        {
            onError?.Invoke(ex);
        }
    }
}
