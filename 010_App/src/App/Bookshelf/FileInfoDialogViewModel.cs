/*
 * Dialog that shows a read-only list of facts about one book, received as the "data" navigation
 * parameter. OnNavigatedTo stores the details, builds one line per available field through
 * BuildItems, and then queues focus on the list. OK and Cancel both close the dialog with the same
 * false argument and then call DispatchOnUiThread, so they differ only in what they log. The OK
 * button command only closes the dialog.
 */
using CommonLib.Helpers;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;
using FileManagerLib.Services.Interface;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;
using Zaltaria.NLogger;
using System.Runtime.InteropServices;
using System.Windows.Threading;

namespace App.Bookshelf;

public sealed class
FileInfoDialogViewModel : DialogViewModelBase
{
    private readonly IFileManagerDialogService dialogService;

    private DelegateCommand okButtonCommand;

    private BookDetails details;

    public DelegateCommand OkButtonCommand
    {
        get => okButtonCommand;
        set
        {
            okButtonCommand = value;
        }
    }

    public
FileInfoDialogViewModel(INavigationService navigationService, IFileManagerDialogService dialogService) :
        base(navigationService)
    {
        this.dialogService = dialogService;
        HeaderTitle = UiStrings.cdu();
        OkButtonCommand = new DelegateCommand(OnOkButton);
    }

    public override void
    OnNavigatedTo(NavigationContext context)
    {
        // If the parameter is missing or is not a BookDetails, the details from an earlier
        // navigation stay in place. On first use they stay null, and then BuildItems adds only the
        // format line, because null is not Mp3.
        if (context.NavigationParameters?["data"] is BookDetails bookDetails)
        {
            details = bookDetails;
        }

        BuildItems();

        // Queued at Loaded priority so the newly set items can be laid out before focus is
        // requested.
        DispatcherHelper.Dispatcher.InvokeAsync(() => FocusView(), DispatcherPriority.Loaded);
    }

    public override void
    OnOk()
    {
        // This assumes an item is selected, since SelectedItem.Title is read for the log line. The
        // index is used only in that message.
        int index = _listItems.IndexOf(base.SelectedItem);
        NLogger.Debug($"SelectedItemCommand -> SelectedItem: {base.SelectedItem.Title.DisplayString}; Index: {index}", "AVSettingsQuality.cs", 96);
        _ = dialogService.CloseDialog(false);
        DispatchOnUiThread();
    }

    public override void
    OnCancel()
    {
        NLogger.Debug("CancelDialogCommand", "AVSettingsQuality.cs", 103);
        _ = dialogService.CloseDialog(false);
        DispatchOnUiThread();
    }

    public void
    BuildItems()
    {
        List<ReaderModeMenuItem> items = [];

        // Each line is added only when its field has a value, so the list length varies from book
        // to book. The order of the lines is fixed by the order of these checks.
        if (details?.Title != null)
        {
            items.Add(new(string.Format(UiStrings.cdb(), details?.Title)));
        }
        if (details?.GetAuthor() != null)
        {
            items.Add(new(string.Format(UiStrings.ccc(), details?.GetAuthor())));
        }
        if (details?.csz() is not null)
        {
            // This branch runs only when csz() returns a value, so the ?? 0 fallback is never used
            // here.
            items.Add(new(string.Format(UiStrings.cco(), FormatSize((long)(details?.csz() ?? 0)))));
        }
        if (details?.atp() != null)
        {
            items.Add(new(string.Format(UiStrings.ccm(), details?.atp())));
        }
        // Mp3 files get no format line; any other value of GetFormat() gets one.
        if (details?.GetFormat() is not FileFormatType.Mp3)
        {
            items.Add(new(string.Format(UiStrings.ccp(), details?.GetFormat())));
        }
        if (!string.IsNullOrWhiteSpace(details?.atq()))
        {
            items.Add(new(string.Format(UiStrings.cch(), details?.atq())));
        }
        if (!string.IsNullOrWhiteSpace(details?.atr()))
        {
            items.Add(new(string.Format(UiStrings.ccj(), details?.atr())));
        }

        SetItems(items, null);
    }

    async
    void OnOkButton(object? parameter)
    {
        await dialogService.CloseDialog(false);
    }

    /// <summary>
    /// Divides by 1024 until the value falls below 1024, moving one step through the four unit
    /// strings each time. For example, 5,242,880 becomes 5120 after one division and 5 after two,
    /// giving "5.00" with the third unit. A zero or negative size stays in the first unit.
    /// </summary>
    private static string
    FormatSize(long size)
    {
        List<string> units = [UiStrings.cdc(), UiStrings.cfa(), UiStrings.cfi(), UiStrings.ceo()];

        double value = size;
        int unitIndex = 0;
        while (value >= 1024)
        {
            value /= 1024;
            unitIndex++;
        }

        return $"{value:F2} {units[unitIndex]}";
    }

    private void
    FocusView()
    {
        ViewModelFocus();
    }
}
