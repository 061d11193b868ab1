/// <summary>
/// The logger name and the keyboard layout folders, under the program's folder: the layout files
/// the device gets (FIRMWARE_FOLDER/DND_FOLDER) and their default keymaps
/// (FIRMWARE_FOLDER/DND_DEFAULT_KEYMAP_FOLDER).
/// </summary>
internal static class GlobalValue
{
    public const string CONST_CONTROL_CENTER_LOGGER_NAME = "ControlCenter";

    public const string FIRMWARE_FOLDER = "Firmware";

    public const string DND_FOLDER = "KeyboardLayouts";

    public const string DND_DEFAULT_KEYMAP_FOLDER = "DefaultKeymaps";
}
