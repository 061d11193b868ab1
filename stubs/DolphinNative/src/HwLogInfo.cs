// Stand-in for HwLogInfo of DolphinNative (the C++/CLI reader and bookshelf engine): a log line of the engine.
public class HwLogInfo
{
    public string logLevel;
    public string message;
}
