/*
 * Menu entry for one file format, shown under its translated name and checked when that format
 * equals the stored default. Selecting it, either by triggering the item or through its checkbox,
 * stores the format as the default and then calls the supplied callback. Other entries are not
 * unchecked here; RefreshChecked recomputes one entry's check from the stored default.
 */
using CommonLib.Extensions;
using CommonLib.Models;
using CommonLib.ViewModels;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;
using Zaltaria.NLogger;
using CommonLib.Utils;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Helpers;

namespace App.Bookshelf;

public sealed class
FileFormatMenuItem : CheckableMenuItemViewModel
{
    private readonly DelegateCommand cancelCommand;

    private readonly FileFormatType format;

    private readonly Action onFormatChanged;

    public DelegateCommand CancelCommand
    {
        get => cancelCommand;
        init
        {
            cancelCommand = value;
        }
    }

    public
FileFormatMenuItem(FileFormatType format, Action onFormatChanged) :
        base()
    {
        string title = FileFormatNames.Translate(format);
        Title = new ReadableString(title);

        this.format = format;

        if (IsCurrentFormat())
        {
            IsItemChecked = true;
        }

        this.onFormatChanged = onFormatChanged;
        CheckboxCommand = new DelegateCommand(OnCheckbox);
    }

    public override void
    TriggerItem()
    {
        SelectFormat();
    }

    public void
    RefreshChecked()
    {
        IsItemChecked = IsCurrentFormat();
    }

    private void
    SelectFormat()
    {
        // The entry is checked before the default is stored, so it shows as selected even if
        // nothing refreshes it. The callback runs last, after the new default is stored, so any
        // RefreshChecked calls made from it see the new value.
        IsItemChecked = true;
        NLogger.Info($"FileFormatType Format Changed {format}", "AVSettingsTabDownload.cs", 44);
        DefaultFileFormatHelper.SetDefaultFileFormat(format);
        onFormatChanged.Invoke();
    }

    private bool
    IsCurrentFormat()
    {
        return DefaultFileFormatHelper.GetDefaultFileFormat().Equals(format);
    }

    private void
    OnCheckbox(object? parameter)
    {
        SelectFormat();
    }
}
