// Stand-in for CliRenderInfo of DolphinNative (the C++/CLI reader and bookshelf engine): a name/value telling how a
// category is shown.
public class CliRenderInfo
{
    public string name;
    public string value;
}
