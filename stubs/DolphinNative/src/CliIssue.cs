// Stand-in for CliIssue of DolphinNative (the C++/CLI reader and bookshelf engine): one issue of a magazine.
public class CliIssue
{
    public string id;
    public string name;
    public string edition;
    public string publicationDate;
    public bool availableLocally;
    public CliHandle handle;
    public List<CliLocation> location = new();
    public List<CliMetaNvp> metaNvp = new();
}
