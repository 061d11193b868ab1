/*
 * Registers a system-wide hot key for a window and raises an event when it is pressed. The
 * constructor hooks the window's message loop, then registers the key. The hook filters WM_HOTKEY
 * messages by id. Unregister is the only member that releases the key, removes the hook and drops
 * subscribers.
 */
using CommonLib.Utils;
using System.Runtime.CompilerServices;
using System.Windows.Interop;
using Zaltaria.NLogger;

namespace CommonLib.Helpers;

public class HotKeyHandler
{
    private const int WM_HOTKEY = 0x0312;

    public HotKeyHandler(IntPtr hwnd, int modifierKey, int key, int? id = default)
    {
        _hwndSource = HwndSource.FromHwnd(hwnd) ?? throw new InvalidOperationException("");
        _hwndSource.AddHook(SinkHook);
        // Without an explicit id, the window handle's numeric value becomes the hot key id that
        // SinkHook later compares with wParam.
        _id = id ?? (int)hwnd;
        _hwnd = hwnd;
        if (!WindowsApi.RegisterHotKey(hwnd, _id, modifierKey, key))
        {
            var lastError = WindowsApi.GetLastError();
            var message = lastError == 1409
                ? "HotKey is already registered"
                : $"Registration of HotKey failed Last Error: {lastError}";
            throw new InvalidOperationException(message);
        }
    }

    public event Action? OnHotKeyPressed;

    public void Unregister()
    {
        if (!WindowsApi.UnregisterHotKey(_hwnd, _id))
        {
            var lastError = WindowsApi.GetLastError();
            if (lastError != 0)
            {
                NLogger.Error($"Unregistration of HotKey for {_hwnd} failed Last Error: {lastError}");
            }
        }
        _hwndSource.RemoveHook(SinkHook);
        OnHotKeyPressed = null;
    }

    /// <summary>
    /// Returning zero without setting handled lets other hooks on the window still see every
    /// message, including the hot key.
    /// </summary>
    private IntPtr SinkHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
    {
        if (msg == WM_HOTKEY && wParam.ToInt32() == _id)
        {
            OnHotKeyPressed?.Invoke();
        }
        return IntPtr.Zero;
    }

    private readonly IntPtr _hwnd;
    private readonly HwndSource _hwndSource;
    private readonly int _id;
}
