using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Threading;
using App.Bookshelf;
using CommonLib.Helpers;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using FileManagerLib.Services.Interface;
using Zaltaria.NLogger;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Services;

/// <summary>
/// BookInfoViewModel.cs - 書籍信息視圖模型類
/// Book Info View Model - 顯示所選書籍的詳細信息
/// </summary>
public sealed partial class BookInfoViewModel : DialogMenuViewModel
{
    private const string _logTag = nameof(BookInfoViewModel);
    private readonly IDolphinBookshelfService _bookshelfService;
    private readonly IReaderSettingsStore _settingsStore;
    private Book? _book;

    /// <summary>
    /// 初始化書籍信息視圖模型
    /// Initialize book info view model
    /// </summary>
    /// <param name="navigationService">導航服務/Navigation service</param>
    /// <param name="bookshelfService">書架服務/Bookshelf service</param>
    /// <param name="fileManagerDialogService">文件管理器對話框服務/File manager dialog service</param>
    /// <param name="settingsStore">閱讀設置存儲/Reader settings store</param>
    public BookInfoViewModel(INavigationService navigationService, IDolphinBookshelfService bookshelfService,
        IFileManagerDialogService fileManagerDialogService, IReaderSettingsStore settingsStore) :
        base(navigationService, fileManagerDialogService)
    {
        _bookshelfService = bookshelfService;
        _settingsStore = settingsStore;
        // The title stays empty until a book arrives through navigation.
        HeaderTitle = string.Empty;
    }//method end

    /// <summary>
    /// 導航到頁面時執行操作
    /// Perform operations when navigating to the page
    /// </summary>
    /// <remarks>
    /// 保存傳入的書籍，設置標題並加載書籍信息
    /// Store the passed book, set the title and load the book information
    /// </remarks>
    /// <param name="context">導航上下文/Navigation context object</param>
    public override void OnNavigatedTo(NavigationContext context)
    {
        base.OnNavigatedTo(context);
        // A missing or non-Book parameter leaves _book unchanged, so the previously shown book is
        // loaded again. A null parameter set is handled by the null-conditional.
        if (context.NavigationParameters?["book_key"] is Book book)
        {
            _book = book;
        }//if end
        HeaderTitle = _book?.Title ?? string.Empty;
        // The load starts without being awaited so navigation is not held up. LoadBookInfoAsync
        // catches its own errors, so the discarded task carries no exception.
        _ = LoadBookInfoAsync();
    }//method end

    /// <summary>
    /// 異步加載書籍信息
    /// Asynchronously load book information
    /// </summary>
    /// <remarks>
    /// 從書架服務獲取書籍詳細信息，並在界面線程上顯示；失敗時記錄錯誤
    /// </remarks>
    /// <returns>Task對象，表示異步操作/Task object representing the asynchronous operation</returns>
    private async Task LoadBookInfoAsync()
    {
        // With no book, nothing is fetched and the page shows only its title.
        if (_book is null)
        {
            return;
        }//if end
        try
        {
            var book = await _bookshelfService.GetBookInfoAsync(_book.Handle.Id, false);
            // ShowBookInfo runs on the UI dispatcher at Background priority, after pending input
            // and rendering work.
            await DispatcherHelper.Dispatcher.InvokeAsync(() => ShowBookInfo(book), DispatcherPriority.Background);
        }
        catch (Exception ex)
        {
            // Failures from the fetch or from ShowBookInfo are only logged, and the page is left
            // without details.
            NLogger.Error("加載書籍信息失敗", ex, _logTag);
        }
    }//method end

    /// <summary>
    /// What can be done with the book: read it when it is on this machine, download it, return
    /// it when it was borrowed, and manage its locations.
    /// </summary>
    private void ShowBookInfo(Book book)
    {
        _book = book ?? _book;
        List<CommonLib.ViewModels.AbstractBaseMenuItemViewModel> items = [new OpenBookMenuItemViewModel(_book, _navigationService, DialogService, () => _ = LoadBookInfoAsync())];
        if (_book.AvailableLocally)
        {
            items.Insert(0, new global::BookMenuItem(_book, _navigationService, _bookshelfService, _settingsStore));
        }
        if (Book.CanReturn(_book))
        {
            items.Add(new ReturnBookMenuItem(_book, DialogService, _bookshelfService, () => _navigationService.NavigateBack()));
        }
        items.Add(new ManageLocationsMenuItem(DialogService, _book.LocationsList));
        SetItems(items);
    }
}//class end
