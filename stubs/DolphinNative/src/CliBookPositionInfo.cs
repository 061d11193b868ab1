// Stand-in for CliBookPositionInfo of DolphinNative (the C++/CLI reader and bookshelf engine): where the reader is in
// the open book.
public class CliBookPositionInfo
{
    public int currentPage;
    public uint currentHeading;
    public double relativePosition;
    public double audioPosition;
    public double audioLength;
}
