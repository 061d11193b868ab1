/*
 * Holds one book's descriptive fields, set through the constructor; afterwards only Title can
 * change, and the rest are read through getter methods.
 */
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;

public sealed class BookDetails
{
    private string _title;
    private string _author;
    private string _publisher;
    private uint? _year;
    private string _language;
    private string _description;
    private string _size;
    private FileFormatType _format;

    public BookDetails(string title, string author, string publisher, uint? year, double size, FileFormatType format, string language, string description)
    {
        _title = title;
        _author = author;
        _publisher = publisher;
        _year = year;
        _language = language;
        _description = description;
        // The size is turned into text once here, using the decoded format string, so the numeric
        // value itself is not kept.
        _size = size.ToString(StringDecoder.Decode(21304111));
        _format = format;
    }

    public string Title
    {
        get => _title;
        set => _title = value;
    }

    public string GetAuthor() => _author;

    public string atp() => _publisher;

    public string atq() => _language;

    public string atr() => _description;

    public uint? csz() => _year;

    public FileFormatType GetFormat() => _format;
}
