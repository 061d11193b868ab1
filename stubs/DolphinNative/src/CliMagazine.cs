// Stand-in for CliMagazine of DolphinNative (the C++/CLI reader and bookshelf engine): a magazine of a provider.
public class CliMagazine
{
    public string id;
    public string name;
    public string language;
    public string userId;
    public string contentProviderId;
    public bool isSubscribed;
    public bool canUnsubscribe;
    public CliHandle handle;
    public List<CliIssue> firstIssue = new();
    public List<CliMetaNvp> metaNvp = new();
}
