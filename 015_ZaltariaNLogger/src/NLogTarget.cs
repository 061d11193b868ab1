namespace Zaltaria.NLogger
{
    public enum NLogTarget
    {
        DEFAULT,
        FILE,
        VIEWER
    }
}
