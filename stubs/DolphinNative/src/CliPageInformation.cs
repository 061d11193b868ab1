// Stand-in for CliPageInformation of DolphinNative (the C++/CLI reader and bookshelf engine): one page of the open
// book: the position to navigate to and the page's label.
public class CliPageInformation
{
    public int position;
    public string text;
    public double audioLength;
    public double relativePosition;
}
