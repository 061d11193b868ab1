// Stand-in for CliMessageParam of DolphinNative (the C++/CLI reader and bookshelf engine): one option of a message.
public class CliMessageParam
{
    public string name;
    public string value;
    public bool selected;
}
