// Stand-in for CliHandle of DolphinNative (the C++/CLI reader and bookshelf engine): the engine's id of an object and
// the number of its kind.
public class CliHandle
{
    public uint id;
    public int type;
}
