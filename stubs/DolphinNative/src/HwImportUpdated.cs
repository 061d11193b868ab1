// Stand-in for HwImportUpdated of DolphinNative (the C++/CLI reader and bookshelf engine): a step of a book import.
public class HwImportUpdated
{
    public bool alreadyImported;
    public int filesCopied;
    public int numFiles;
    public int status;
}
