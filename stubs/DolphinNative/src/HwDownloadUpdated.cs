// Stand-in for HwDownloadUpdated of DolphinNative (the C++/CLI reader and bookshelf engine): a step of a download.
public class HwDownloadUpdated
{
    public string message;
    public double progress;
    public int status;
}
