// Stand-in for CliHeadingInformation of DolphinNative (the C++/CLI reader and bookshelf engine): one heading of the
// open book's table of contents.
public class CliHeadingInformation
{
    public int position;
    public string name;
    public int level;
    public double audioLength;
    public double relativePosition;
}
