/// <summary>
/// An IBookInfoSource that declares no members of its own.
/// </summary>
public sealed class EmptyDialogViewModel : IBookInfoSource
{
}
