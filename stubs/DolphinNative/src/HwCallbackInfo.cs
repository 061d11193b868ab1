// Stand-in for HwCallbackInfo of DolphinNative (the C++/CLI reader and bookshelf engine): the number of the bookshelf
// callback that fired.
public class HwCallbackInfo
{
    public int callbackType;
}
