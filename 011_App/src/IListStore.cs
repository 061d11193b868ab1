public interface IListStore
{
    System.Collections.Generic.List<KeyboardLayoutMenuItem> GetRecords();
    int Count();
    string GetCurrentKeyboardLayout();
    System.Collections.Generic.List<int> GetIndices();
    bool Contains2(int index);
    void HandleUpdateKeyboard();
    /// <summary>
    /// Updated passes a string payload, so handlers receive text rather than an index.
    /// </summary>
    event System.EventHandler<string> Updated;
    void Add(string value);
    public void RemoveAt(int index);
    public System.Tuple<string, string> GetPair(int index);
}
