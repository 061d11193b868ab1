// Stand-in for CliMetaNvp of DolphinNative (the C++/CLI reader and bookshelf engine): a metadata name/value pair.
public class CliMetaNvp
{
    public string name;
    public string value;
}
