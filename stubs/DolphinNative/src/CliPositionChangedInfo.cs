// Stand-in for CliPositionChangedInfo of DolphinNative (the C++/CLI reader and bookshelf engine): the new position the
// reader reports after a move; audioPosition is -1 where there is no audio.
public class CliPositionChangedInfo
{
    public double positionRelative;
    public double audioPosition;
}
