using App.Bookshelf;
using CommonLib.Models;
using CommonLib.ViewModels;

/// <summary>
/// PageMenuItemViewModel.cs - 页面菜单项视图模型类
/// Page Menu Item View Model - 表示菜单中的一个页面项
/// 根据页面序号显示已满或空的状态
/// </summary>
public sealed class PageMenuItemViewModel : AbstractBaseMenuItemViewModel
{
    /// <summary>
    /// 来源字段 - 存储该项所属的分类
    /// Source field - stores the category the item belongs to
    /// </summary>
    public readonly CategoryEntry bookSource;

    /// <summary>
    /// 页面序号字段 - 存储该项的序号
    /// Page index field - stores the item's index
    /// </summary>
    public readonly int pageIndex;

    /// <summary>
    /// 初始化页面菜单项视图模型
    /// Initialize page menu item view model
    /// </summary>
    /// <remarks>
    /// 根据序号和最大数量设置菜单项的标题
    /// Set menu item title based on the index and the entry's current page
    /// </remarks>
    /// <param name="bookSource">所属分类/Owning category</param>
    /// <param name="pageIndex">序号/Index</param>
    public PageMenuItemViewModel(CategoryEntry bookSource, int pageIndex)
    {
        this.bookSource = bookSource;
        this.pageIndex = pageIndex;
        // 设置菜单项标题，根据是否已满决定显示内容
        // Set menu item title, determine content based on whether it is full
        Title = new ReadableString(pageIndex > bookSource.GetPageIndex()
            ? UiStrings.CommonFullText()
            : UiStrings.CommonEmptyText());
    }//method end

    public override void TriggerItem()
    {
    }
}//class end
