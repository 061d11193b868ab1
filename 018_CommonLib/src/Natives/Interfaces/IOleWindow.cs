/*
 * Declares the COM IOleWindow interface, whose GetWindow yields a COM object's native window
 * handle. Method order must match the native vtable.
 */
using System.Runtime.InteropServices;

namespace CommonLib.Natives.Interfaces
{
    [ComImport]
    [Guid("00000114-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IOleWindow
    {
        void GetWindow([Out] out IntPtr phwnd);

        void ContextSensitiveHelp([In, MarshalAs(UnmanagedType.Bool)] Boolean fEnterMode);

    };
}
