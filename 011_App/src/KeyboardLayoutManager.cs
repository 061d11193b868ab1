using CommonLib.Services.Interfaces;
using CommonLib.Utils;
using Zaltaria.NLogger;
using STM32Communications.STM32.Interfaces;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Input;

/// <summary>
/// This class handles business policies related to keyboards that provide both STM32 and keyboard functionality.
/// Depending solely on drag-and-drop as UI mechanism for intra-controller context.
/// </summary>
/// <param name="_stm32Manager">The <see cref="ISTM32Manager"/> instance to be used to interact with STM32 device</param>
/// <param name="_updateSettings">The <see cref="IUpdateSettings"/> providing updateable resources the this class will be working</param>
/// <param name="_dialogService">The <see cref="IDialogService"/> instance to be used when user interaction is needed</param>
internal sealed class KeyboardLayoutManager(
    ISTM32Manager _stm32Manager,
    IUpdateSettings _updateSettings,
    IDialogService _dialogService) : IListStore
{
    public event EventHandler<string>? Updated;

    public List<KeyboardLayoutMenuItem> GetRecords()
    {
        List<KeyboardLayoutMenuItem> toReturn = [];
        List<int> supportedProductCodes = GetInstalledLayoutDeviceCodes();

        string[] fileEntries = Directory.EnumerateFiles(Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.Combine(GlobalValue.FIRMWARE_FOLDER, GlobalValue.DND_FOLDER)))).ToArray();

        foreach(string singleFileEntry in fileEntries)
        {
            string fileName = Path.GetFileNameWithoutExtension(singleFileEntry);

            string[] decomposedFileName = fileName.Split('_');
            // Files are named like prefix_HHHH_lang; "kb_1A2B_fr" gives code 0x1A2B and language
            // "fr". A name with fewer parts or a non-hex second part is skipped.
            if(decomposedFileName.Length < 3 || !int.TryParse(decomposedFileName[1], NumberStyles.HexNumber, null, out int mmCode)) continue;
            string language = decomposedFileName[2];

            // Names are compared without extension, so files differing only in extension yield one
            // entry.
            if(supportedProductCodes.Contains(mmCode) &&
               !toReturn.Any(managableKeyboard => managableKeyboard.FileName.Equals(fileName)))
            {
                string mmCodeAsDisplayName = TryGetRegistryKeyboardLayout(mmCode);

                toReturn.Add(new KeyboardLayoutMenuItem(_updateSettings, this, _dialogService, mmCodeAsDisplayName, mmCode, language, fileName));
            }
        }

        return toReturn;
    }

    /// <summary>
    /// Returns the active input language's keyboard layout id, which HandleUpdateKeyboard stores as
    /// the device code.
    /// </summary>
    public int GetActiveKeyboardLayoutId()
    {
        // Get keyboard layout information from system
        CultureInfo? currentCultureInfo = InputLanguageManager.Current.CurrentInputLanguage;

        // Get numeric keyboard layout ID from current culture
        // https://learn.microsoft.com/en-us/openspecs/windows_protocols/mc-lcid/70feba9f-294e-491e-b6eb-56532684c37f
        int layoutId = currentCultureInfo.KeyboardLayoutId;
        NLogger.Debug($"Active KeyboardLayoutId {layoutId:X4} from {currentCultureInfo.DisplayName}",
                      GlobalValue.CONST_CONTROL_CENTER_LOGGER_NAME);

        return layoutId;
    }

    public string GetCurrentKeyboardLayout()
    {
        string activeLayout = TryGetRegistryKeyboardLayout(_updateSettings.GetKeyboardLayoutId());

        NLogger.Debug($"{nameof(GetCurrentKeyboardLayout)}: {activeLayout}",
                      GlobalValue.CONST_CONTROL_CENTER_LOGGER_NAME);

        return activeLayout ;
    }

    /// <summary>
    /// Returns the device part (high word) of every keyboard layout handle installed in Windows.
    /// </summary>
    /// <returns>
    /// A <see cref="List{Int32}"/> containing one device code per installed keyboard layout handle.
    /// </returns>
    public List<int> GetInstalledLayoutDeviceCodes()
    {
        NLogger.Debug($"{nameof(GetInstalledLayoutDeviceCodes)}",
                      GlobalValue.CONST_CONTROL_CENTER_LOGGER_NAME);

        IntPtr[] layoutHandles = GetExistingWindowsKeyboardLayoutHandles();
        List<int> productUSBCodes = [];
        foreach(IntPtr layoutHandle in layoutHandles)
        {
            // *Source: https://learn.microsoft.com/en-us/globalization/windows-keyboard-layouts-and-culture-identifiers*
            //
            // Bits that trace back to the device that is associated with the keyboard layout.
            // This value is a device handle which is a zero-extended version of
            // the handle value used by other subsystems as a device identifier.
            // The keyboard layout handle retains the high word of the original device identifier.
            // You can extract the high word by using a logical shift right operation.
            //
            // Little Endian is used throughout
            // | Bits 0–15 | – | Bits 16–31 |
            // | Input Language Identifier | – | Device handle |
            // *So Use Shift Right operator*

            ushort langId = (ushort)(layoutHandle & 0xFFFF);
            // The high word is the device part: handle 0xF0C0040C gives device 0xF0C0 and language
            // 0x040C. The mask keeps 16 bits whatever the pointer width.
            ushort deviceHandle = (ushort)((layoutHandle >> 16) & 0xFFFF);

            // The code is recorded before the culture check, so a handle whose language id is no
            // known culture still counts. The catch only skips the log line.
            productUSBCodes.Add(deviceHandle);
            try
            {
                CultureInfo ci = new(langId);
                NLogger.Info($"Found {ci.DisplayName} as existing folder in WINDOWS Folder Structure which provides the keyboard with Product Code: {deviceHandle:X4}",
                             GlobalValue.CONST_CONTROL_CENTER_LOGGER_NAME);
            }
            catch(CultureNotFoundException)
            {
                continue;
            }
        }

        return productUSBCodes;
    }

    public bool SetKeyboardLayout(int layoutHandle)
    {
        NLogger.Debug($"{nameof(SetKeyboardLayout)}: layoutHandle = {layoutHandle:X4}",
                      GlobalValue.CONST_CONTROL_CENTER_LOGGER_NAME);

        IntPtr[] layouts = GetExistingWindowsKeyboardLayoutHandles();

        foreach(IntPtr h in layouts) // h opaque: HIWORD=dev, LOWORD=lang
        {
            // Only the device word is compared. The first handle with that word is activated and
            // the loop ends there, even if later handles share it.
            if ((ushort)((h >> 16) & 0xFFFF) != layoutHandle) continue;

            // ActivateKeyboardLayout returns the previous layout handle, or zero on failure.
            bool ok = WindowsApi.ActivateKeyboardLayout(h, 0) != IntPtr.Zero;

            if (ok)
            {
                // SendKeyboardLayoutToDevice is async void, so the firmware transfer continues after this
                // returns. Its errors only reach the log, and the result here reflects activation alone.
                SendKeyboardLayoutToDevice(layoutHandle);

                // Stored only after a successful activation; HandleUpdateKeyboard reads this value
                // on its next call.
                _updateSettings.SetKeyboardLayoutId(layoutHandle);
            }
            return ok;
        }
        NLogger.Debug($"[SetKeyboardLayout] Handle-not-found: layoutId={layoutHandle}", GlobalValue.CONST_CONTROL_CENTER_LOGGER_NAME);
        return false;
    }

    public void HandleUpdateKeyboard()
    {
        int keyboardMMCode = _updateSettings.GetKeyboardLayoutId();
        // Zero means no code is stored yet. In that case the active layout id is stored instead
        // and reported through Updated.
        if(keyboardMMCode != 0)
        {
            NLogger.Info($"Getting D&D Keyboard via GetCurrentProductMMCode: {keyboardMMCode:X4}", GlobalValue.CONST_CONTROL_CENTER_LOGGER_NAME);
            SetKeyboardLayout(keyboardMMCode);
            return;
        }

        int activeLayoutId = GetActiveKeyboardLayoutId();
        _updateSettings.SetKeyboardLayoutId(activeLayoutId);

        string currentActiveKeyboardLayout = GetCurrentKeyboardLayout();
        // Updated is raised before the firmware send starts. The send happens only if firmware and
        // keymap files exist for that id.
        RaiseUpdated(currentActiveKeyboardLayout);
        NLogger.Info($"Installed Keyboard Layout {activeLayoutId:X4} by {nameof(HandleUpdateKeyboard)}: {currentActiveKeyboardLayout}",
                      GlobalValue.CONST_CONTROL_CENTER_LOGGER_NAME);

        SendKeyboardLayoutToDevice(activeLayoutId);
    }

    public Tuple<string, string>? GetFirmwareAndKeymapPaths(int mmCode)
    {
        NLogger.Debug($"{nameof(GetFirmwareAndKeymapPaths)}: {mmCode:X4}",
                      GlobalValue.CONST_CONTROL_CENTER_LOGGER_NAME);

        string firmwareFilePath = string.Empty;
        string keyMapFilePath = string.Empty;
        foreach(string singleFileEntry in Directory.EnumerateFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, GlobalValue.FIRMWARE_FOLDER, GlobalValue.DND_FOLDER)))
        {
            string[] decomposedFileName = Path.GetFileNameWithoutExtension(singleFileEntry).Split('_');
            if(decomposedFileName.Length < 2 || !int.TryParse(decomposedFileName[1], NumberStyles.HexNumber, null, out int mmCodeFromFileName)) continue;

            if(mmCodeFromFileName == mmCode)
            {
                // The path comes from a fresh enumeration: the first file whose name contains the
                // code's hex text as written. That file need not be the entry just matched.
                firmwareFilePath = Directory.EnumerateFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, GlobalValue.FIRMWARE_FOLDER, GlobalValue.DND_FOLDER)).First(filePath => Path.GetFileNameWithoutExtension(filePath).Contains(decomposedFileName[1]));

                break;
            }
        }

        foreach(string singleFileEntry in Directory.EnumerateFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, GlobalValue.FIRMWARE_FOLDER, GlobalValue.DND_DEFAULT_KEYMAP_FOLDER)))
        {
            string[] decomposedFileName = Path.GetFileNameWithoutExtension(singleFileEntry).Split('_');
            if(decomposedFileName.Length < 2 || !int.TryParse(decomposedFileName[1], NumberStyles.HexNumber, null, out int mmCodeFromFileName)) continue;

            if(mmCodeFromFileName == mmCode)
            {
                keyMapFilePath = Directory.EnumerateFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, GlobalValue.FIRMWARE_FOLDER, GlobalValue.DND_DEFAULT_KEYMAP_FOLDER)).First(filePath => Path.GetFileNameWithoutExtension(filePath).Contains(decomposedFileName[1]));

                break;
            }
        }

        // Both files are required; with either missing, nothing is sent to the device.
        if(!string.IsNullOrEmpty(firmwareFilePath) && !string.IsNullOrEmpty(keyMapFilePath))
        {
            return new(firmwareFilePath, keyMapFilePath);
        }

        NLogger.Error($"No firmware or keymap file found for MM code {mmCode}",
                      null,
                      GlobalValue.CONST_CONTROL_CENTER_LOGGER_NAME);
        return null;
    }

    public async void SendKeyboardLayoutToDevice(int layoutId)
    {
        try
        {
            Tuple<string, string>? firmwareAndKeymapFilePaths = GetFirmwareAndKeymapPaths(layoutId);

            if(firmwareAndKeymapFilePaths == null) return;

            // Both files are read whole into memory before the transfer starts. A missing folder,
            // a misnamed file or a read failure is logged the same way as a transfer failure.
            await _stm32Manager.UpdateSTMBraille2QwertyAsync(File.ReadAllBytes(firmwareAndKeymapFilePaths.Item1),
                                                                         File.ReadAllBytes(firmwareAndKeymapFilePaths.Item2));
        }
        catch(Exception e)
        {
            NLogger.Error("Exception while updating STM.", e,
                          GlobalValue.CONST_CONTROL_CENTER_LOGGER_NAME);
        }
    }

    public void RaiseUpdated(string currentActiveKeyboardLayout)
    {
        // Raise event when keyboard is installed by DND.
        Updated?.Invoke(this, currentActiveKeyboardLayout);
    }

    private static IntPtr[] GetExistingWindowsKeyboardLayoutHandles()
    {
        // Called first with no buffer to get the count, then again to fill the array. A zero from
        // the second call yields an empty array, so callers find no layouts.
        int count = WindowsApi.GetKeyboardLayoutList(0, null);
        IntPtr[] handles = new IntPtr[count];
        int retrievedSections = WindowsApi.GetKeyboardLayoutList(handles.Length, handles);

        if(retrievedSections == 0)
        {
            NLogger.Error($"Failed to retrieve Windows Keyboard Layout Folders",
                          null,
                          GlobalValue.CONST_CONTROL_CENTER_LOGGER_NAME);
            return Array.Empty<IntPtr>();
        }

        return handles;
    }

    private static string TryGetRegistryKeyboardLayout(int layoutHandle)
    {
        // Returned when the registry key is missing, nothing matches or the lookup throws.
        string result = $"Keyboard Layout ({layoutHandle:X4})";
        try
        {
            const string layoutBase = @"SYSTEM\CurrentControlSet\Control\Keyboard Layouts";
            string target = $"{layoutHandle:X}";

            using Microsoft.Win32.RegistryKey? root = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(layoutBase);

            if(root == null) return result;

            foreach(string subKeyName in root.GetSubKeyNames())
            {
                // Only the last four hex digits of the zero-padded id are compared, so 0x409 and
                // 0x1A2B0409 both look for "0409". Subkeys 00000409 and 00010409 both end that
                // way, and the first one enumerated that yields a name wins.
                if(subKeyName.EndsWith(target.PadLeft(8, '0')[4..], StringComparison.OrdinalIgnoreCase))
                {
                    using Microsoft.Win32.RegistryKey? subKey = root.OpenSubKey(subKeyName);

                    if(subKey == null)
                    {
                        NLogger.Debug($"[Layout not accessible] Failed to get subkey from root: {layoutHandle:X4}",
                                      GlobalValue.CONST_CONTROL_CENTER_LOGGER_NAME);

                        continue;
                    }

                    if(subKey.GetValue("Layout Display Name") is string translationResource && !string.IsNullOrEmpty(translationResource))
                    {
                        System.Text.StringBuilder outputResource = new(1024);

                        // Layout Display Name holds an indirect resource string, and a return of
                        // zero (S_OK) with text means it resolved. Otherwise the plain DisplayName
                        // value is tried, then further matching subkeys.
                        if(WindowsApi.SHLoadIndirectString(translationResource, outputResource, outputResource.Capacity, IntPtr.Zero) == 0 &&
                           outputResource.Length > 0)
                        {
                            return outputResource.ToString();
                        }
                    }

                    if(subKey.GetValue("DisplayName") is string plainText && !string.IsNullOrEmpty(plainText))
                    {
                        return plainText;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            NLogger.Error("[QueryError]",
                          ex,
                          GlobalValue.CONST_CONTROL_CENTER_LOGGER_NAME);
        }

        return result;
    }
}
