// Stand-in for CliCategory of DolphinNative (the C++/CLI reader and bookshelf engine): a node of a provider's
// category tree.
public class CliCategory
{
    public string name;
    public string filter;
    public List<CliRenderInfo> renderInfo = new();
    public List<CliCategory> firstChild = new();
}
