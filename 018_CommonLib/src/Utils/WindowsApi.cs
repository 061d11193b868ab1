using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace CommonLib.Utils;

/// <summary>
/// The Win32 declarations the suite calls.
/// </summary>
public static class WindowsApi
{
    public static class Constants
    {
        public const int SW_RESTORE = 9;
    }

    public enum SW
    {
        SW_HIDE = 0,
    }

    [Flags]
    public enum RegistryNotify : uint
    {
        RegNotifyChangeLastSet = 0x4,
    }

    [DllImport("user32", SetLastError = true)]
    public static extern bool RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, int vk);

    [DllImport("user32", SetLastError = true)]
    public static extern bool UnregisterHotKey(IntPtr hWnd, int id);

    /// <summary>
    /// The error code the last Win32 call above left behind.
    /// </summary>
    public static int GetLastError() => Marshal.GetLastPInvokeError();

    [DllImport("user32")]
    public static extern bool IsIconic(IntPtr hWnd);

    [DllImport("user32")]
    public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

    [DllImport("user32")]
    public static extern bool SetForegroundWindow(IntPtr hWnd);

    [DllImport("user32", SetLastError = true)]
    public static extern int GetWindowLong(IntPtr hWnd, int nIndex);

    [DllImport("user32", SetLastError = true)]
    public static extern IntPtr SetWindowLong(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

    [DllImport("user32", SetLastError = true)]
    public static extern IntPtr SetWindowLongPtr(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

    [DllImport("advapi32", SetLastError = true)]
    public static extern int RegNotifyChangeKeyValue(SafeRegistryHandle hKey, bool watchSubtree, RegistryNotify notifyFilter, SafeWaitHandle hEvent, bool asynchronous);

    /// <summary>
    /// What a copy progress callback tells CopyFileEx or MoveFileWithProgress to do next.
    /// </summary>
    public enum CopyProgressResult : uint
    {
        PROGRESS_CONTINUE = 0,
        PROGRESS_CANCEL = 1,
    }

    public enum CopyCallbackReason : uint
    {
        CALLBACK_CHUNK_FINISHED = 0,
    }

    [Flags]
    public enum CopyFileFlags : uint
    {
        COPY_FILE_RESTARTABLE = 0x2,
        CopyFileRestartable = COPY_FILE_RESTARTABLE,
    }

    public delegate CopyProgressResult IOProgressResultCallback(long TotalFileSize, long TotalBytesTransferred,
        long StreamSize, long StreamBytesTransferred, uint dwStreamNumber, CopyCallbackReason dwCallbackReason,
        IntPtr hSourceFile, IntPtr hDestinationFile, IntPtr lpData);

    [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    public static extern bool CopyFileEx(string lpExistingFileName, string lpNewFileName, IOProgressResultCallback lpProgressRoutine,
        IntPtr lpData, ref bool pbCancel, CopyFileFlags dwCopyFlags);

    /// <summary>
    /// The flags go to dwFlags as they are: COPY_FILE_RESTARTABLE has the value of MOVEFILE_COPY_ALLOWED, so a move to
    /// another volume is done as a copy and delete.
    /// </summary>
    [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    public static extern bool MoveFileWithProgress(string lpExistingFileName, string lpNewFileName, IOProgressResultCallback lpProgressRoutine,
        IntPtr lpData, CopyFileFlags dwFlags);

    [DllImport("user32")]
    [return: MarshalAs(UnmanagedType.Bool)]
    public static extern bool IsWindow(IntPtr hWnd);

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct SHFILEOPSTRUCT
    {
        public IntPtr hwnd;
        public uint wFunc;
        public string pFrom;
        public string pTo;
        public short fFlags;
        [MarshalAs(UnmanagedType.Bool)] public bool fAnyOperationsAborted;
        public IntPtr hNameMappings;
        public string lpszProgressTitle;
    }

    [DllImport("shell32", CharSet = CharSet.Unicode)]
    private static extern int SHFileOperation(ref SHFILEOPSTRUCT lpFileOp);

    /// <summary>
    /// Deletes a file or folder through the shell with the given FOF_ flags; FOF_ALLOWUNDO sends it to the recycle bin.
    /// </summary>
    public static bool DeleteFile(string path, short flags)
    {
        // pFrom is a list ended by an empty string, so the path gets a second terminating null.
        var operation = new SHFILEOPSTRUCT { wFunc = 0x3 /* FO_DELETE */, pFrom = path + '\0', fFlags = flags };
        return SHFileOperation(ref operation) == 0 && !operation.fAnyOperationsAborted;
    }

    [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern SafeFileHandle CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes,
        uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

    [DllImport("kernel32", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool DeviceIoControl(SafeFileHandle hDevice, uint dwIoControlCode, byte[]? lpInBuffer, uint nInBufferSize,
        IntPtr lpOutBuffer, uint nOutBufferSize, out uint lpBytesReturned, IntPtr lpOverlapped);

    /// <summary>
    /// Ejects the media of a drive: locks and dismounts its volume, allows removal, then ejects.
    /// </summary>
    public static bool EjectDrive(char driveLetter)
    {
        const uint GenericReadWrite = 0x80000000 | 0x40000000, ShareReadWrite = 0x1 | 0x2, OpenExisting = 3;
        const uint LockVolume = 0x90018, DismountVolume = 0x90020, MediaRemoval = 0x2D4804, EjectMedia = 0x2D4808;

        using var volume = CreateFile($@"\\.\{driveLetter}:", GenericReadWrite, ShareReadWrite, IntPtr.Zero, OpenExisting, 0, IntPtr.Zero);
        bool Control(uint code, byte[]? input = null)
            => DeviceIoControl(volume, code, input, (uint)(input?.Length ?? 0), IntPtr.Zero, 0, out _, IntPtr.Zero);

        return !volume.IsInvalid && Control(LockVolume) && Control(DismountVolume) && Control(MediaRemoval, [0]) && Control(EjectMedia);
    }

    [DllImport("shell32", CharSet = CharSet.Unicode)]
    private static extern IntPtr ShellExecute(IntPtr hwnd, string lpOperation, string lpFile, string? lpParameters, string? lpDirectory, int nShowCmd);

    /// <summary>
    /// Opens a file or program through the shell; ShellExecute reports success with a value above 32.
    /// </summary>
    public static bool ShellExecuteOpen(string file, string? parameters = null)
        => ShellExecute(IntPtr.Zero, "open", file, parameters, null, 1 /* SW_SHOWNORMAL */).ToInt64() > 32;

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct OPENASINFO
    {
        public string pcszFile;
        public string? pcszClass;
        public int oaifInFlags;
    }

    [DllImport("shell32", CharSet = CharSet.Unicode)]
    private static extern int SHOpenWithDialog(IntPtr hwndParent, ref OPENASINFO poainfo);

    /// <summary>
    /// Shows the Windows "Open with" dialog for a file and opens it with the program chosen.
    /// </summary>
    public static bool ShowOpenWithDialog(string path)
    {
        // OAIF_ALLOW_REGISTRATION | OAIF_REGISTER_EXT | OAIF_EXEC
        var info = new OPENASINFO { pcszFile = path, oaifInFlags = 0x1 | 0x2 | 0x4 };
        return SHOpenWithDialog(IntPtr.Zero, ref info) == 0;
    }

    [DllImport("shell32", CharSet = CharSet.Unicode)]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool SHObjectProperties(IntPtr hwnd, uint shopObjectType, string pszObjectName, string? pszPropertyPage);

    /// <summary>
    /// Shows the Windows properties sheet of a file, folder or drive.
    /// </summary>
    public static bool OpenFileProperties(string path) => SHObjectProperties(IntPtr.Zero, 0x2 /* SHOP_FILEPATH */, path, null);

    [DllImport("shell32")]
    private static extern uint SHFormatDrive(IntPtr hwnd, uint drive, uint fmtID, uint options);

    [DllImport("user32")]
    public static extern IntPtr GetForegroundWindow();

    /// <summary>
    /// Shows the Windows format dialog for a drive (0 is A:, 2 is C:), owned by the active window as the dialog needs a parent.
    /// </summary>
    public static uint OpenFormatDriveWindow(uint drive) => SHFormatDrive(GetForegroundWindow(), drive, 0xFFFF /* SHFMT_ID_DEFAULT */, 0);

    /// <summary>
    /// A low-level keyboard hook callback; lParam points to a KBDLLHOOKSTRUCT.
    /// </summary>
    public delegate IntPtr LowLevelKeyboardProc(int nCode, IntPtr wParam, IntPtr lParam);

    [DllImport("user32", SetLastError = true)]
    private static extern IntPtr SetWindowsHookEx(int idHook, LowLevelKeyboardProc lpfn, IntPtr hMod, uint dwThreadId);

    [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern IntPtr GetModuleHandle(string lpModuleName);

    /// <summary>
    /// Installs a global low-level keyboard hook (WH_KEYBOARD_LL) owned by this process's main module.
    /// </summary>
    public static IntPtr SetHook(LowLevelKeyboardProc proc)
    {
        using var module = System.Diagnostics.Process.GetCurrentProcess().MainModule;
        return SetWindowsHookEx(13 /* WH_KEYBOARD_LL */, proc, GetModuleHandle(module?.ModuleName), 0);
    }

    [DllImport("user32", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    public static extern bool UnhookWindowsHookEx(IntPtr hhk);

    [DllImport("user32")]
    public static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

    [DllImport("user32", CharSet = CharSet.Unicode)]
    public static extern int GetWindowTextLength(IntPtr hWnd);

    [DllImport("user32", CharSet = CharSet.Unicode)]
    public static extern int GetWindowText(IntPtr hWnd, System.Text.StringBuilder lpString, int nMaxCount);

    [DllImport("user32")]
    public static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

    [DllImport("user32", EntryPoint = "keybd_event")]
    public static extern void KeybdEvent(byte bVk, byte bScan, uint dwFlags, UIntPtr dwExtraInfo);

    [DllImport("user32", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    public static extern bool LockWorkStation();

    [DllImport("powrprof", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern bool SetSuspendState(bool hibernate, bool forceCritical, bool disableWakeEvent);

    [DllImport("user32", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    public static extern bool ExitWindowsEx(uint uFlags, uint dwReason);
    public const int GwlExstyle = -20;
    public const int GwOwner = 4;
    public const int WsExToolwindow = 0x80;
    public const int DwmWindowAttributeCloaked = 14;

    public delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

    [DllImport("user32")]
    [return: MarshalAs(UnmanagedType.Bool)]
    public static extern bool EnumWindows(EnumWindowsProc lpEnumFunc, IntPtr lParam);

    [DllImport("user32")]
    [return: MarshalAs(UnmanagedType.Bool)]
    public static extern bool EnumThreadWindows(int dwThreadId, EnumWindowsProc lpfn, IntPtr lParam);

    [DllImport("dwmapi")]
    public static extern int DwmGetWindowAttribute(IntPtr hwnd, int dwAttribute, out int pvAttribute, int cbAttribute);

    [DllImport("user32", SetLastError = true)]
    public static extern IntPtr GetWindow(IntPtr hWnd, int uCmd);

    [DllImport("user32")]
    public static extern IntPtr GetShellWindow();

    [DllImport("user32")]
    [return: MarshalAs(UnmanagedType.Bool)]
    public static extern bool IsWindowVisible(IntPtr hWnd);

    [DllImport("user32", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    public static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

    [DllImport("user32", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    public static extern bool PostThreadMessage(uint idThread, uint msg, IntPtr wParam, IntPtr lParam);

    [DllImport("kernel32", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    public static extern bool TerminateProcess(IntPtr hProcess, uint uExitCode);

    [DllImport("user32")]
    public static extern int GetSystemMetrics(int nIndex);

    [DllImport("user32", CharSet = CharSet.Unicode, SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    public static extern bool ShutdownBlockReasonCreate(IntPtr hWnd, string pwszReason);

    [DllImport("user32", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    public static extern bool ShutdownBlockReasonDestroy(IntPtr hWnd);

    [DllImport("shell32", CharSet = CharSet.Unicode)]
    public static extern int SetCurrentProcessExplicitAppUserModelID(string appId);

    [DllImport("wtsapi32", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    public static extern bool WTSQueryUserToken(uint sessionId, ref IntPtr phToken);

    [DllImport("kernel32", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    public static extern bool CloseHandle(IntPtr hObject);

    [DllImport("msi", CharSet = CharSet.Unicode)]
    private static extern uint MsiEnumRelatedProducts(string lpUpgradeCode, uint dwReserved, uint iProductIndex, System.Text.StringBuilder lpProductBuf);

    /// <summary>
    /// The product code of the first installed product with this upgrade code, or an empty string when there is none.
    /// </summary>
    public static string GetProductCodeFromUpgradeCode(string upgradeCode)
    {
        var productCode = new System.Text.StringBuilder(39);
        return MsiEnumRelatedProducts(upgradeCode, 0, 0, productCode) == 0 /* ERROR_SUCCESS */ ? productCode.ToString() : string.Empty;
    }

    /// <summary>
    /// The packed form of a GUID that Windows Installer names its product keys by: the hex digits of the first three
    /// groups reversed, and the two digits of each of the last eight bytes swapped.
    /// </summary>
    public static string GetPackedGuid(string guid)
    {
        string hex = Guid.Parse(guid).ToString("N").ToUpperInvariant();
        var packed = new System.Text.StringBuilder(string.Concat(hex[..8].Reverse()) + string.Concat(hex[8..12].Reverse()) + string.Concat(hex[12..16].Reverse()));
        for (int i = 16; i < hex.Length; i += 2)
        {
            packed.Append(hex[i + 1]).Append(hex[i]);
        }
        return packed.ToString();
    }
    [StructLayout(LayoutKind.Sequential)]
    public struct MSG
    {
        public IntPtr hwnd;
        public uint message;
        public IntPtr wParam;
        public IntPtr lParam;
        public uint time;
        public int ptX;
        public int ptY;
    }

    [DllImport("user32")]
    [return: MarshalAs(UnmanagedType.Bool)]
    public static extern bool GetMessage(ref MSG lpMsg, IntPtr hWnd, uint wMsgFilterMin, uint wMsgFilterMax);

    [DllImport("user32")]
    [return: MarshalAs(UnmanagedType.Bool)]
    public static extern bool TranslateMessage(ref MSG lpMsg);

    [DllImport("user32")]
    public static extern IntPtr DispatchMessage(ref MSG lpMsg);

    [DllImport("user32")]
    public static extern IntPtr ActivateKeyboardLayout(IntPtr hkl, uint flags);

    [DllImport("user32")]
    public static extern int GetKeyboardLayoutList(int nBuff, IntPtr[]? lpList);

    [DllImport("shlwapi", CharSet = CharSet.Unicode)]
    public static extern int SHLoadIndirectString(string pszSource, System.Text.StringBuilder pszOutBuf, int cchOutBuf, IntPtr ppvReserved);
}
