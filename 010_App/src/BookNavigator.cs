/*
 * Translates reader navigation requests into calls on the Dolphin reader service and reports each
 * outcome to subscribers. HandleKeyAsync maps number keys 1 to 3 plus a direction onto a
 * navigation type, then passes it to NavigateAsync. NavigateAsync runs the matching service call,
 * awaits the BookNavigated handlers with the type and its result, and then returns that result.
 * Dispose drops every subscriber.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Zaltaria.NLogger;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Services;

/// <summary>
/// BookNavigator.cs - 书籍导航类
/// Book Navigator - 提供对Dolphin阅读器的导航控制功能
/// 包括按类型导航和按数字键导航
/// </summary>
internal sealed partial class BookNavigator : IBookNavigator, IDisposable
{
    private const string _logTag = nameof(BookNavigator);

    public BookNavigator(IDolphinReaderService dolphinReaderService)
    {
        _dolphinReaderService = dolphinReaderService;
    }//main 
    private readonly IDolphinReaderService _dolphinReaderService;
    private bool _isDisposed;
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }//main 
    /// <summary>
    /// Handlers return a Task so they can be awaited. When several are attached, Invoke runs each
    /// in order and returns only the last handler's Task, so only that one is awaited.
    /// </summary>
    public delegate Task NavigationHandler<T1>(object? sender, T1 e)
    where T1 : EventArgs;
    private NavigationHandler<BookNavigationEventArgs>? _navigationPerformed;

    /// <summary>
    /// 根据数字键导航
    /// Navigate by number key
    /// </summary>
    /// <remarks>
    /// 数字键1/2/3分别对应章节、段落和标题导航，不支持的按键会发出提示音
    /// Number keys 1/2/3 navigate by chapter, paragraph and heading; unsupported keys beep
    /// </remarks>
    /// <param name="isForward">是否向前移动/Whether to move forward</param>
    /// <param name="key">按下的按键/Key that was pressed</param>
    /// <returns>导航是否成功/Whether the navigation succeeded</returns>
    public async Task<bool> HandleKeyAsync(bool isForward, Key key)
    {
        // Only D1, D2 and D3 are mapped, and the flag chooses the direction. For example, D2 with
        // isForward false gives PrevParagraph, which NavigateAsync turns into
        // NavigatePreviousHeading(2).
        var navType = key switch
        {
            Key.D1 => isForward ? BookNavigationType.NextChapter : BookNavigationType.PrevChapter,
            Key.D2 => isForward ? BookNavigationType.NextParagraph : BookNavigationType.PrevParagraph,
            Key.D3 => isForward ? BookNavigationType.NextHeading : BookNavigationType.PrevHeading,
            _ => BookNavigationType.None
        };
        // Any other key never reaches the service and raises no BookNavigated event. It only
        // beeps, logs a warning and reports false.
        if (navType == BookNavigationType.None)
        {
            System.Media.SystemSounds.Beep.Play();
            NLogger.Warn($"不支持的悬停按键: {key} 情况下执行导航", _logTag);
            return false;
        }//if end
        return await NavigateAsync(navType).ConfigureAwait(true);
    }//method end

    /// <summary>
    /// 导航到指定类型
    /// Navigate to specified type
    /// </summary>
    /// <remarks>
    /// 根据导航类型执行相应的书籍导航操作
    /// based on navigation type to execute corresponding book navigation operations
    /// </remarks>
    /// <param name="navigationType">要导航到的类型/Type of navigation to navigate to</param>
    /// <returns>导航是否成功/Whether the navigation succeeded</returns>
    public async Task<bool> NavigateAsync(BookNavigationType navigationType)
    {
        NLogger.Info($"DolphinReaderService: 执行导航: {navigationType.ToString()}", _logTag);
        // Chapter, paragraph and heading moves use heading levels 1, 2 and 3, and section moves
        // also use level 3. Types not listed here, such as None, give false without calling the
        // service, but the event below is still raised.
        bool rst = navigationType switch
        {
            BookNavigationType.FirstPage => _dolphinReaderService.GoToBeginningOfBook(),
            BookNavigationType.LastPage => _dolphinReaderService.GoToEndOfBook(),
            BookNavigationType.NextPage =>
            _dolphinReaderService.NavigationOfMode(ReaderNavigationMode.Page, true),
            BookNavigationType.PreviousPage =>
            _dolphinReaderService.NavigationOfMode(ReaderNavigationMode.Page, false),
            BookNavigationType.NextRegion =>
            _dolphinReaderService.NavigationOfMode(ReaderNavigationMode.VisualRegion, true),
            BookNavigationType.PrevRegion =>
            _dolphinReaderService.NavigationOfMode(ReaderNavigationMode.VisualRegion, false),
            BookNavigationType.NextLine =>
            _dolphinReaderService.NavigationOfMode(ReaderNavigationMode.VisualLine, true),
            BookNavigationType.PrevLine =>
            _dolphinReaderService.NavigationOfMode(ReaderNavigationMode.VisualLine, false),
            BookNavigationType.NextWord =>
            _dolphinReaderService.NavigationOfMode(ReaderNavigationMode.Word, true),
            BookNavigationType.PrevWord =>
            _dolphinReaderService.NavigationOfMode(ReaderNavigationMode.Word, false),
            BookNavigationType.NextSection =>
            _dolphinReaderService.NavigateNextHeading(3),
            BookNavigationType.PrevSection =>
            _dolphinReaderService.NavigatePreviousHeading(3),
            BookNavigationType.NextChapter =>
            _dolphinReaderService.NavigateNextHeading(1),
            BookNavigationType.PrevChapter =>
            _dolphinReaderService.NavigatePreviousHeading(1),
            BookNavigationType.NextParagraph =>
            _dolphinReaderService.NavigateNextHeading(2),
            BookNavigationType.PrevParagraph =>
            _dolphinReaderService.NavigatePreviousHeading(2),
            BookNavigationType.NextHeading =>
            _dolphinReaderService.NavigateNextHeading(3),
            BookNavigationType.PrevHeading =>
            _dolphinReaderService.NavigatePreviousHeading(3),
            _ => false,
        };
        // Subscribers run before the caller gets the result, so a slow handler delays
        // NavigateAsync and HandleKeyAsync.
        await OnNavigationPerformed(navigationType, rst);
        return rst;
    }//method end

    /// <summary>
    /// 异步处理导航事件
    /// </summary>
    /// <param name="navigationType">导航类型</param>
    /// <param name="result">导航结果</param>
    /// <returns>Task对象，表示异步操作</returns>
    /// <remarks>
    /// 如果有订阅者，则触发导航事件
    /// </remarks>
    private async Task OnNavigationPerformed(BookNavigationType navigationType, bool result)
    {
        // Without subscribers the delegate field is null, so nothing is invoked.
        if (_navigationPerformed is not null)
        {
            await _navigationPerformed.Invoke(this, new BookNavigationEventArgs(navigationType, result));
        }//if end
    }//method end

    /// <summary>
    /// Custom accessors keep the handlers in the private field so that OnNavigationPerformed can
    /// invoke and await them directly.
    /// </summary>
    public event NavigationHandler<BookNavigationEventArgs>? BookNavigated
    {
        add => _navigationPerformed += value;
        remove => _navigationPerformed -= value;
    }

    /// <summary>
    /// Subscribers are cleared only on the first call with disposing true. The flag is set on every
    /// call, so later calls do nothing.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (!_isDisposed && disposing)
        {
            _navigationPerformed = null;
        }
        _isDisposed = true;
    }
}//class end
