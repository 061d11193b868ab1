// Stand-in for CliBookInformation of DolphinNative (the C++/CLI reader and bookshelf engine): the pages and table of
// contents of the open book.
public class CliBookInformation
{
    public uint pageCount;
    public uint headingCount;
    public List<CliPageInformation> pages = new();
    public List<CliHeadingInformation> tableOfContents = new();
}
