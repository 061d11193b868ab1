using System.Collections.Generic;
using App.Bookshelf;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using FileManagerLib.Services.Interface;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;

/// <summary>
/// FormatMenuViewModel.cs - 文件格式菜单视图模型
/// Format Menu View Model
/// 显示各书籍格式的菜单项
/// </summary>
public sealed partial class FormatMenuViewModel : DialogMenuViewModel
{
    /// <summary>
    /// 初始化文件格式菜单视图模型
    /// Initialize format menu view model
    /// </summary>
    /// <remarks>
    /// 调用基类构造函数并设置页面标题
    /// </remarks>
    /// <param name="navigationService">导航服务/Navigation service</param>
    /// <param name="fileManagerDialogService">文件管理器对话框服务/File manager dialog service</param>
    public FormatMenuViewModel(INavigationService navigationService,
        IFileManagerDialogService fileManagerDialogService) :
        base(navigationService, fileManagerDialogService)
    {
        // The title is set once here and is not refreshed on later navigations.
        HeaderTitle = UiStrings.FormatMenuTitle();
    }//method end

    /// <summary>
    /// 导航到页面时执行操作
    /// Perform operations when navigating to the page
    /// </summary>
    /// <param name="context">导航上下文/Navigation context</param>
    /// <remarks>
    /// 重写基类方法，初始化格式菜单项
    /// Override base class method to initialize format menu items
    /// </remarks>
    public override void OnNavigatedTo(NavigationContext context)
    {
        base.OnNavigatedTo(context);
        // The array order sets the menu order: Mod, then Dod, then Doc.
        FileFormatType[] formatTypes = [FileFormatType.Mod, FileFormatType.Dod, FileFormatType.Doc];
        List<FileFormatMenuItem> MenuItemSource = new List<FileFormatMenuItem>();
        foreach (FileFormatType formatType in formatTypes)
        {
            MenuItemSource.Add(new FileFormatMenuItem(formatType, TriggerMenuItemAction));
        }
        // A fresh list is built on every visit to this page.
        SetItems(MenuItemSource, null);
    }//method end 

    /// <summary>
    /// A newly chosen format is checked by its item; the others are unchecked here.
    /// </summary>
    private void TriggerMenuItemAction()
    {
        foreach (FileFormatMenuItem item in _listItems.OfType<FileFormatMenuItem>())
        {
            item.RefreshChecked();
        }
    }
}//class end
