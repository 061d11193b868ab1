// Stand-in for CliLocation of DolphinNative (the C++/CLI reader and bookshelf engine): where one format of a title is.
public class CliLocation
{
    public string contentType;
    public string url;
    public bool availableLocally;
    public uint size;
}
