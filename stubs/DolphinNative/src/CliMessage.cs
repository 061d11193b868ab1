// Stand-in for CliMessage of DolphinNative (the C++/CLI reader and bookshelf engine): a message the engine shows the
// user. type carries the number of the message type.
public class CliMessage
{
    public string title;
    public string message;
    public int type;
    public List<CliMessageParam> messageParamList = new();
    public int result;
}
