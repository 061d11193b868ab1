// Stand-in for CliBookActionResult of DolphinNative (the C++/CLI reader and bookshelf engine): the outcome of a book
// action, as numbers of the action and of the status.
public class CliBookActionResult
{
    public int type;
    public int status;
    public string message;
}
