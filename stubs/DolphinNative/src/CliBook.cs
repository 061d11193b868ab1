// Stand-in for CliBook of DolphinNative (the C++/CLI reader and bookshelf engine): a book as the bookshelf lists it.
public class CliBook
{
    public string id;
    public string title;
    public string author;
    public string edition;
    public string language;
    public string contentProviderId;
    public bool availableLocally;
    public string localId;
    public string thumbnail;
    public string description;
    public CliHandle handle;
    public int availableBookActions;
    public List<CliLocation> location = new();
    public List<CliMetaNvp> metaNvp = new();
}
