/// <summary>
/// DefaultDialogViewModel.cs - 默认书籍信息来源
/// Default book info source
/// </summary>
public sealed class DefaultDialogViewModel : IBookInfoSource
{
    /// <summary>
    /// This type holds no state, and construction does nothing.
    /// </summary>
    public DefaultDialogViewModel()
    {
    }//method end
}//class end
