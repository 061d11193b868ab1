// Stand-in for CliContentProvider of DolphinNative (the C++/CLI reader and bookshelf engine): a content provider with
// its category tree.
public class CliContentProvider
{
    public string id;
    public string name;
    public int type;
    public int loginStatus;
    public string cachedUsername;
    public bool defaultEnabled;
    public List<CliCategory> root = new();
}
