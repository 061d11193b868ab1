public interface IListStore
{
    System.Collections.Generic.List<KeyboardLayoutMenuItem> GetRecords();
    int GetActiveKeyboardLayoutId();
    string GetCurrentKeyboardLayout();
    System.Collections.Generic.List<int> GetInstalledLayoutDeviceCodes();
    bool SetKeyboardLayout(int layoutId);
    void HandleUpdateKeyboard();
    /// <summary>
    /// Updated passes a string payload, so handlers receive text rather than a layout id.
    /// </summary>
    event System.EventHandler<string> Updated;
    void RaiseUpdated(string layoutName);
    public void SendKeyboardLayoutToDevice(int layoutId);
    public System.Tuple<string, string> GetFirmwareAndKeymapPaths(int layoutId);
}
