/*
 * Pairs a name with a ReadableString, and the text accessors are virtual so subclasses can change
 * how the text is stored.
 */
using CommonLib.Models;

public class TextHolder
{
    private string _name;
    private ReadableString _readableString;

    public TextHolder()
    {
    }

    public string Name
    {
        get => _name;
        set => _name = value;
    }

    public virtual ReadableString GetReadableText()
    {
        return _readableString;
    }

    public virtual void SetReadableText(ReadableString value)
    {
        _readableString = value;
    }
}
