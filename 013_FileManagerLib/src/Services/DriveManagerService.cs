/*
 * Lists the drives, OneDrive accounts and Recycle Bin as SystemEntryViewModel items, answers drive
 * questions such as whether a drive is removable, and ejects drives. Drives come from the shell's
 * "This PC" folder, and cloud drives come from the OneDrive account keys in the 64-bit HKLM
 * registry view. Each item gets the same file manager and dialog services that were injected into
 * the constructor. The constructor also hooks the main window's message loop, so WM_DEVICECHANGE
 * messages go through TimingHelper.Debounce and then raise DeviceChangedHandler.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using CommonLib.Extensions;
using CommonLib.Helpers;
using CommonLib.Utils;
using FileManagerLib.Models;
using FileManagerLib.Models.Enums;
using FileManagerLib.Services.Interface;
using FileManagerLib.ViewModels;
using Zaltaria.NLogger;
using Microsoft.Win32;
using Microsoft.WindowsAPICodePack.Shell;

namespace FileManagerLib.Services
{
    internal class DriveManagerService : IDriveManagerService
    {
        /// <summary>
        /// Shell parsing names; RecycleBinFolder is also stored as the Recycle Bin entry's path.
        /// </summary>
        public const string MyComputerFolder = "shell:MyComputerFolder";
        public const string RecycleBinFolder = "shell:RecycleBinFolder";

        private const int WM_DEVICECHANGE = 0x0219;

        private readonly IFileManagerService _fileManagerService;
        private readonly IFileManagerDialogService _fileManagerDialogService;

        /// <summary>
        /// Shared with TimingHelper.Debounce by ref on each device-change message, so the helper
        /// can swap the token source between calls.
        /// </summary>
        private CancellationTokenSource? _debounceCts;

        public DriveManagerService(IFileManagerService fileManagerService, IFileManagerDialogService fileManagerDialogService)
        {
            _fileManagerService = fileManagerService;
            _fileManagerDialogService = fileManagerDialogService;

            // With no application or main window, no hook is added, and this instance never raises
            // DeviceChangedHandler.
            var mainWin = Application.Current?.MainWindow;

            if (mainWin != null)
            {
                // EnsureHandle creates the window handle even if the window is not shown yet, so
                // the hook can be attached this early.
                var hwnd = new WindowInteropHelper(mainWin).EnsureHandle();
                var source = HwndSource.FromHwnd(hwnd);
                source.AddHook(WndProc);
            }

            _debounceCts = new CancellationTokenSource();
        }

        /// <summary>
        /// Raised only from RaiseDeviceChanged, with empty args, so subscribers must list the
        /// drives again to find out what changed.
        /// </summary>
        public event EventHandler? DeviceChangedHandler;

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_DEVICECHANGE)
            {
                // The 1000 passed here is the debounce delay.
                TimingHelper.Debounce(RaiseDeviceChanged, ref _debounceCts, 1000);
            }

            // Returns zero and leaves handled false, so the message still reaches the window's
            // other hooks and its default handling.
            return IntPtr.Zero;
        }

        public IEnumerable<SystemEntryViewModel> GetHardDriveList()
        {
            var drives = new List<SystemEntryViewModel>();
            var defaultLibrary = KnownFolderHelper.FromParsingName(MyComputerFolder);

            foreach (ShellObject nf in defaultLibrary)
            {
                try
                {
                    // Display names end in " (X:)". For "Local Disk (C:)", cutting at the last
                    // space gives "Local Disk", and a ParsingName of "C:\" gives "C:", so the
                    // caption becomes "Local Disk (C:)". A name with no space makes the range
                    // throw, and the catch logs that item and skips it.
                    string name = nf.Name[..nf.Name.LastIndexOf(' ')];
                    string path = nf.ParsingName[..2];

                    string caption = name + " (" + path + ")";

                    drives.Add(new SystemEntryViewModel(new SystemEntry(caption, nf.ParsingName, SystemEntryType.Drive), _fileManagerService, _fileManagerDialogService));
                }
                catch (Exception ex)
                {
                    NLogger.Error("Impossibile ottenere informazioni sul disco: " + nf.ParsingName, ex);
                }
            }

            return drives;
        }

        public IEnumerable<SystemEntryViewModel> GetCloudDriveList()
        {
            // The current user's SID string names the value read under each account's Tenants key.
            var user = WindowsIdentity.GetCurrent().User?.ToString();
            using var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
            using var root = baseKey.OpenSubKey(@"Software\Microsoft\OneDrive\Accounts");
            if (root == null)
            {
                return Array.Empty<SystemEntryViewModel>();
            }

            var drives = new List<SystemEntryViewModel>();

            foreach (var accountKeyName in root.GetSubKeyNames())
            {
                try
                {
                    using var accountKey = root.OpenSubKey(accountKeyName, false);

                    var displayName = accountKey?.GetValue("DisplayName") as string;
                    using var tenantsKey = accountKey?.OpenSubKey("Tenants", false);
                    // That value becomes the entry's path, and an account without it is skipped.
                    var userName = tenantsKey?.GetValue(user) as string;
                    var iconPath = accountKey?.GetValue("OneDriveIconResource") as string;
                    // The icon resource is "file,index", and only the file part is kept, so
                    // "C:\x\OneDrive.exe,-101" becomes "C:\x\OneDrive.exe". A value without a
                    // comma throws here and drops the account through the catch below.
                    var iconLoc = iconPath?[..iconPath.IndexOf(",")] ?? string.Empty;
                    if (!string.IsNullOrEmpty(displayName) && !string.IsNullOrEmpty(userName))
                    {
                        var icon = GetIconForOneDrive(iconLoc ?? string.Empty).ToImageSource();
                        drives.Add(new SystemEntryViewModel(new SystemEntry(displayName, userName, SystemEntryType.CloudDrive), _fileManagerService, _fileManagerDialogService, icon));
                    }
                }
                catch
                {
                    NLogger.Warn(@"Non è stato possibile recuperare i dati da Software\Microsoft\OneDrive\Accounts\" +
                                accountKeyName);
                }
            }

            return drives;
        }


        public SystemEntryViewModel GetRecycleBin()
        {
            try
            {
                // Any failure is logged and rethrown, so callers must handle the exception.
                var recycleBin = ShellObject.FromParsingName(RecycleBinFolder) as ShellObject;

                // The stock "full" recycler icon is used whatever the bin holds.
                var rbIcon = IconLocator.GetDefaultIcon(IconLocator.SIID_RECYCLERFULL).ToImageSource();
                
                return new SystemEntryViewModel(new SystemEntry(recycleBin!.Name, RecycleBinFolder, SystemEntryType.RecycleBin), _fileManagerService, _fileManagerDialogService, rbIcon);
            }
            catch (Exception e)
            {
                NLogger.Error("Impossibile ottenere informazioni sul cestino.", e);
                throw;
            }
        }

        public static uint DriveLetterToUint(char driveLetter)
        {
            // Upper-casing first makes 'c' and 'C' both map to 2, with 'A' mapping to 0 and 'Z' to
            // 25.
            char c = char.ToUpper(driveLetter);
            if (c is >= 'A' and <= 'Z')
            {
                return (uint)(c - 'A');
            }

            throw new ArgumentException("Il carattere non è una lettera del drive");
        }

        private static Icon GetIconForOneDrive(string path)
        {
            try
            {
                return IconLocator.GetIconFromPath(path);
            }
            catch
            {
                // Any failure to load the icon file falls back to the stock icon for a document
                // with no associated program. This includes an empty path.
                return IconLocator.GetDefaultIcon(IconLocator.SIID_DOCNOASSOC);
            }
        }

        /// <summary>
        /// Verifica se una directory è accessibile.
        /// </summary>
        /// <param name="path">path</param>
        /// <returns>True se è accessibile, false se no</returns>
        public bool IsDriveAccessible(string path)
        {
            // Directory.Exists returns false instead of throwing when the path is missing or
            // cannot be checked.
            return Directory.Exists(path);
        }

        /// <summary>
        /// Prova ad espellere un drive
        /// </summary>
        /// <param name="path">path del drive</param>
        /// <returns>True se è andato a buon fine, false altrimenti</returns>
        public bool TryEjectDrive(string path)
        {
            try
            {
                // Only the first character of the root is used, so "E:\data" ejects drive 'E'. A
                // relative path has an empty root, so root[0] throws, and the catch returns false.
                var root = Path.GetPathRoot(path)!;
                char driveLetter = root[0];
                return WindowsApi.EjectDrive(driveLetter);
            }
            catch (Exception e)
            {
                NLogger.Error("Impossibile espellere drive " + path, e);
                return false;
            }
        }

        /// <summary>
        /// Verifica se un drive è removibile.
        /// </summary>
        /// <param name="path">path</param>
        /// <returns>True se è removibile, false altrimenti</returns>
        public bool IsDriveRemovable(string path)
        {
            try
            {
                var root = Path.GetPathRoot(path)!;
                // The names are compared case-sensitively, so the root must match the drive's own
                // name exactly, as in "E:\". If no drive matches, the result is false.
                var drive = DriveInfo.GetDrives().FirstOrDefault(d => d.Name == root);
                return drive?.DriveType == DriveType.Removable;
            }
            catch
            {
                return false;
            }
        }

        private void RaiseDeviceChanged()
        {
            DeviceChangedHandler?.Invoke(this, EventArgs.Empty);
        }
    }
}
