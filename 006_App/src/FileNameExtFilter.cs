/// <summary>
/// Filter indexes for the file dialogs: the braille filter is the only entry of its filter string.
/// </summary>
internal static class FileNameExtFilter
{
    public const int BRAILLE = 0;
}
