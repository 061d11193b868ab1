using System.Collections.Generic;
using System.Linq;
using App.Bookshelf;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using FileManagerLib.Services.Interface;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;
using T = Resource;

/// <summary>
/// CategoryMenuViewModel.cs - 分类菜单页面视图模型类
/// Category Menu View Model - 处理分类列表菜单页面的显示逻辑
/// 包括分类列表的展示和子级分类的浏览
/// </summary>
public sealed class CategoryMenuViewModel : DialogMenuViewModel
{
    private ContentProvider? _contentProvider;

    /// <summary>
    /// 初始化分类菜单页面视图模型
    /// Initialize category menu view model
    /// </summary>
    /// <param name="navigationService">导航服务/Navigation service</param>
    /// <param name="fileManagerDialogService">文件管理器对话框服务/File manager dialog service</param>
    public CategoryMenuViewModel(INavigationService navigationService, IFileManagerDialogService fileManagerDialogService) :
        base(navigationService, fileManagerDialogService)
    {
        _navigationService = navigationService;
    }//method end 

    /// <summary>
    /// 页面导航到时的处理方法
    /// Handle method when navigating to the page
    /// </summary>
    /// <remarks>
    /// 设置页面标题和子分类菜单项列表
    /// Set page title and sub-category menu item list
    /// </remarks>
    /// <param name="context">导航上下文/Navigation context object</param>
    public override void OnNavigatedTo(NavigationContext context)
    {
        base.OnNavigatedTo(context);
        // Without a provider parameter, the page keeps its previous title and items.
        if (context.NavigationParameters?[T.DDH01VictorBP01] is ContentProvider contentProvider)
        {
            _contentProvider = contentProvider;
            List<Category>? childs;
            // A category parameter shows that category's children. Otherwise the children of the
            // provider's first root entry are shown under the provider's name.
            if (context.NavigationParameters?[ParamConstants.Category] is Category category)
            {
                childs = category.Childs;
                HeaderTitle = category.Name;
            }
            else
            {
                // First() throws InvalidOperationException when Root is empty.
                childs = _contentProvider.Root.First().Childs;
                HeaderTitle = _contentProvider.Name;
            }
            // Childs may be null, and Select on null throws ArgumentNullException.
            SetItems(childs.Select(cat => new CategoryMenuItemViewModel(_contentProvider, cat, _navigationService)), null);
        }
    }//method end
}//class end
