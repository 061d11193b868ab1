public sealed class DefaultView: IBookInfoSource
{
    public DefaultView()
    {
    }
}
