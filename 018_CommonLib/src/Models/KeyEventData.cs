/*
 * Carries one key event's Key and Code strings and which modifier keys were held.
 */
namespace CommonLib.Models;
public class KeyEventData
{
    public KeyEventData()
    {

    }
    public string? Key { get; set; }
    public string? Code { get; set; }
    public bool ShiftKey { get; set; }
    public bool CtrlKey { get; set; }
    public bool AltKey { get; set; }
    public bool MetaKey { get; set; }
}
