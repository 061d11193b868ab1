/*
 * Wraps three Windows shell sources of icons as System.Drawing.Icon objects: the icon the shell
 * shows for a file path (SHGetFileInfo), stock system icons by id (SHGetStockIconInfo) and icons
 * stored in shell32.dll by index (ExtractIconEx). Each of the three getters gets a native icon
 * handle and logs and returns null when the call fails or the handle is zero. Otherwise it passes
 * the handle to ConvertToIcon, which copies it into a managed Icon and destroys the native handle.
 * MessageBoxImageToIcon maps WPF message box images onto the stock-icon path, and the index fields
 * at the end are meant for GetShell32Icon.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows;
using CommonLib.Extensions;
using Zaltaria.NLogger;

namespace CommonLib.Utils;

public static class IconLocator
{
    /// <summary>
    /// Filled by SHGetStockIconInfo; szPath is a fixed 260-character inline buffer, so
    /// Marshal.SizeOf gives the size the API expects in cbSize.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct SHSTOCKICONINFO
    {
        public uint cbSize;
        public IntPtr hIcon;
        public int iSysIconIndex;
        public int iIcon;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szPath;
    }
    /// <summary>
    /// Stock icon ids for the siid argument of SHGetStockIconInfo through GetDefaultIcon;
    /// MessageBoxImageToIcon uses five of them.
    /// </summary>
    public static readonly uint SIID_DOCNOASSOC = 0;
    public static readonly uint SIID_APPLICATION = 2;
    public static readonly uint SIID_ERROR = 80;
    public static readonly uint SIID_FOLDER = 3;
    public static readonly uint SIID_FOLDERBACK = 75;
    public static readonly uint SIID_HELP = 23;
    public static readonly uint SIID_INFO = 79;
    public static readonly uint SIID_RECYCLERFULL = 32;
    public static readonly uint SIID_WARNING = 78;

    private struct SHFILEINFO
    {
        public IntPtr hIcon;
        public int iIcon;
        public uint dwAttributes;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szDisplayName;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string szTypeName;
    };

    [DllImport("shell32.dll", CharSet = CharSet.Auto)]
    static extern IntPtr SHGetFileInfo(string pszPath, uint fileAttributes, ref SHFILEINFO psfi, uint cbSizeFileInfo, uint uFlags);
    [DllImport("shell32.dll")]
    public static extern int SHGetStockIconInfo(uint siid, uint uFlags, ref SHSTOCKICONINFO psii); // Could be usefull to fetch Icon from the system using their default system Id.
    [DllImport("user32.dll")]
    static extern bool DestroyIcon(IntPtr hIcon);
    /// <summary>
    /// The two overloads differ in which of the large and small slots is the out parameter, so
    /// GetShell32Icon can receive one size and pass IntPtr.Zero for the other.
    /// </summary>
    [DllImport("shell32", CharSet = CharSet.Unicode)]
    static extern int ExtractIconEx(string lpszFile, int nIconIndex, out IntPtr phiconLarge, IntPtr phiconSmall, int nIcons);
    [DllImport("shell32", CharSet = CharSet.Unicode)]
    static extern int ExtractIconEx(string lpszFile, int nIconIndex, IntPtr phiconLarge, out IntPtr phiconSmall, int nIcons);

    /// <summary>
    ///     Tries to get an Icon associated with a file or directory. 
    /// </summary>
    /// <param name="path">
    ///     Relative full path is required. 
    ///     On MSDN this parameter is known as pszPath.
    /// </param>
    /// <returns>
    ///     A System.Drawing.Icon or null if failed
    /// </returns>
    public static Icon GetIconFromPath(string path)
    {

        if (string.IsNullOrWhiteSpace(path))
        {
            NLogger.Info("Can't extract icon, path is null", nameof(IconLocator));
            return null;
        }

        var shinfo = new SHFILEINFO();
        // Both flag literals equal 0x100, the request for an icon handle in shinfo.hIcon, so the
        // OR is simply 0x100.
        var ptr = SHGetFileInfo(path, 0, ref shinfo, (uint)Marshal.SizeOf(shinfo), 0x00000100u | 0x000000100);
        //The associated icon could be null if the file doesn't exist
        if (ptr == IntPtr.Zero || shinfo.hIcon == IntPtr.Zero)
        {
            // A nonzero last-error code is logged as an error, otherwise the miss is logged as
            // info; both cases return null.
            var e = Marshal.GetLastWin32Error();
            if (e != 0)
                NLogger.Error($"Can't extract icon from path:'{path}' with error code: {e}", null, nameof(IconLocator));
            else
                NLogger.Info("Associated icon was null for: " + path, nameof(IconLocator));
            return null;
        }
        return ConvertToIcon(shinfo.hIcon);
    }
    

    public static Icon GetDefaultIcon(uint iconSiid)
    {
        var sii = new SHSTOCKICONINFO();
        sii.cbSize = (uint)Marshal.SizeOf(sii);
        // cbSize must be set before this call; flag 0x100 asks for an icon handle in sii.hIcon,
        // and any nonzero HRESULT counts as failure.
        var result = SHGetStockIconInfo(iconSiid, 0x000000100, ref sii);
        if (result != 0 || sii.hIcon == IntPtr.Zero)
        {
            NLogger.Error($"Unable to retrieve icon with id '{iconSiid}' with code '{Marshal.GetLastWin32Error()}'", null, nameof(IconLocator));
            return null;
        }

        return ConvertToIcon(sii.hIcon);
    }

    /// <summary>
    /// Takes over the native handle, which is released with DestroyIcon, so callers must not use
    /// hIcon after passing it here. The clone yields a managed Icon independent of that handle. A
    /// zero handle or an ArgumentException from Icon.FromHandle yields null.
    /// </summary>
    private static Icon ConvertToIcon(IntPtr hIcon)
    {
        if (hIcon == IntPtr.Zero)
        {
            NLogger.Error("Can't make Icon with nullPtr", null, nameof(IconLocator));
            return null;
        }

        // https://stackoverflow.com/a/181688
        try
        {
            var icon = (Icon) Icon.FromHandle(hIcon).Clone();
            DestroyIcon(hIcon);
            return icon;
        }
        catch (ArgumentException ex)
        {
            NLogger.Error("Can't make icon from handle: " + hIcon, ex, nameof(IconLocator));
            return null;
        }
        finally
        {
            try
            {
                DestroyIcon(hIcon); // Free unmanaged icon resource
            }
            catch
            {
                NLogger.Error("Can't release memory resource allocated to icon, possible memory leak for handle: " + hIcon, null, nameof(IconLocator));
            }
        }
    }

    public static Icon GetShell32Icon(int index, bool largeIcon = true)
    {
        var iconPath = "shell32.dll";

        int code;
        IntPtr[] icon = new IntPtr[1];
        if (largeIcon)
            code = ExtractIconEx(iconPath, index, out icon[0], IntPtr.Zero, 1);
        else
            code = ExtractIconEx(iconPath, index, IntPtr.Zero, out icon[0], 1);

        // ExtractIconEx returns the number of icons extracted, so a count of zero or less, or a
        // zero handle, means failure.
        if (icon[0] == IntPtr.Zero || code <= 0)
        {
            NLogger.Error(
                $"Can't extract icon from path:'{iconPath}' with index: '{index}', code: '{code}', error: '{Marshal.GetLastWin32Error()}'", null, nameof(IconLocator));
            return null;
        }

        return ConvertToIcon(icon[0]);
    }

    public static Icon MessageBoxImageToIcon(MessageBoxImage image)
    {
        // Example: MessageBoxImage.Stop and Hand share Error's value and map to SIID_ERROR; None
        // and any unlisted value fall back to SIID_DOCNOASSOC.
        var id = image switch
        {
            MessageBoxImage.Error => SIID_ERROR,
            MessageBoxImage.Information => SIID_INFO,
            MessageBoxImage.Question => SIID_HELP,
            MessageBoxImage.Warning => SIID_WARNING,
            _ => SIID_DOCNOASSOC
        };

        var icon = GetDefaultIcon(id);
        return icon;
    }

    /// <summary>
    /// For a list see where in the shell32.dll.mui file
    /// </summary>
    public static readonly int PowerIcon = 27;
    /// <summary>
    /// Like PowerIcon, these are indices for GetShell32Icon; for example, GetShell32Icon(BackIcon,
    /// false) extracts the small icon at index 146.
    /// </summary>
    public static readonly int SearchIcon = 209;
    public static readonly int BackIcon = 146;
    public static readonly int LogoutIcon = 44;
    public static readonly int RestartIcon = 238;
}
