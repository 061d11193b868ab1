// Stand-in for HwRenderCallback of DolphinNative (the C++/CLI reader and bookshelf engine): the number of the
// renderer callback that fired.
public class HwRenderCallback
{
    public int callbackType;
}
