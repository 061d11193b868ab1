/*
 * Contract for keyboard input. Callers register plain handlers or handlers that carry a
 * BookNavigationType, and they pass key-down events in for processing.
 */
using System.Threading.Tasks;

public interface IKeyboardHandler
{
    void AddKeyDownHandler(System.EventHandler handler);

    void RemoveKeyDownHandler(System.EventHandler handler);

    void AddKeyDownHandler(System.EventHandler<Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums.BookNavigationType> handler);

    void RemoveKeyDownHandler(System.EventHandler<Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums.BookNavigationType> handler);

    void RegisterKeyHandler(System.EventHandler handler);

    void UnregisterKeyHandler(System.EventHandler handler);

    /// <summary>
    /// Both Handle methods complete with a bool after processing the key event.
    /// </summary>
    Task<bool> HandleKeyDownAsync(System.Windows.Input.KeyEventArgs e);

    Task<bool> HandleMenuKeysAsync(System.Windows.Input.KeyEventArgs e);
}
