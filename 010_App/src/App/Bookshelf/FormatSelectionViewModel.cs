using System;
using System.Collections.Generic;
using System.Linq;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;
using FileManagerLib.Services.Interface;
using Zaltaria.NLogger;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Helpers;

namespace App.Bookshelf;

/// <summary>
/// View model for the download book format selection dialog
/// </summary>
public sealed class FormatSelectionViewModel : DialogViewModelBase
{
    private readonly IFileManagerDialogService? _fileManagerDialogService; // Dialog service for closing the dialog

    private DelegateCommand? _okCommand; // Command of the OK button

    private List<Location>? _availableLocations; // Locations received on navigation

    /// <summary>
    /// Command for OK button
    /// </summary>
    public DelegateCommand? OkButtonCommand
    {
        get
        {
            return _okCommand;
        }
        set
        {
            _okCommand = value;
        }
    }

    /// <summary>
    /// Initializes a new instance of the FormatSelectionViewModel class
    /// </summary>
    /// <param name="navigationService">Service to navigate after close the dialog</param>
    /// <param name="fileManagerDialogService">Service for closing the dialog</param>
    public FormatSelectionViewModel(INavigationService? navigationService, IFileManagerDialogService? fileManagerDialogService)
        : base(navigationService)
    {
        _fileManagerDialogService = fileManagerDialogService;
        HeaderTitle = UiStrings.DownloadFormatTitle();
        OkButtonCommand = new DelegateCommand(OnOkButtonClicked, null);
    }

    /// <summary>
    /// Handles navigation to this dialog - builds the radio button items
    /// from the locations passed in the navigation parameters.
    /// </summary>
    public override void OnNavigatedTo(NavigationContext navigationContext)
    {
        base.OnNavigatedTo(navigationContext);
        string audioName = FileFormatNames.Translate(FileFormatType.Audio);
        string eBookName = FileFormatNames.Translate(FileFormatType.eBook);
        // A missing parameter, or one that is not a List<Location>, only logs an error and sets no
        // items.
        List<Location>? availableLocations = navigationContext.NavigationParameters?[StringResources.Get(21320337)] as List<Location>;
        if (availableLocations != null)
        {
            _availableLocations = availableLocations;
            List<ReaderModeMenuItem> newItems = new List<ReaderModeMenuItem>();
            foreach (Location availableLocation in _availableLocations)
            {
                FileFormatType fileFormatFromMimeType = FileFormatSupportHelper.GetFileFormatFromMimeType(availableLocation.ContentType);
                NLogger.Debug($"{StringResources.Get(21320331)}{fileFormatFromMimeType}{StringResources.Get(21320358)}{availableLocation.ContentType}", StringResources.Get(21320543), 54);
                // An EPUB location adds the eBook and Audio items, each at most once however many
                // EPUB locations there are.
                if (fileFormatFromMimeType == FileFormatType.ePub)
                {
                    // An EPUB location offers both formats.
                    if (!newItems.Any((ReaderModeMenuItem i) => i.Title.DisplayString == eBookName))
                    {
                        newItems.Add(new ReaderModeMenuItem(eBookName));
                    }
                    if (!newItems.Any((ReaderModeMenuItem i) => i.Title.DisplayString == audioName))
                    {
                        newItems.Add(new ReaderModeMenuItem(audioName));
                    }
                    continue;
                }
                string item = FileFormatNames.Translate(fileFormatFromMimeType);
                // Formats whose translated name is empty are skipped, and display names are kept
                // unique, so each format appears once in first-seen order.
                if (!string.IsNullOrEmpty(item) && !newItems.Any((ReaderModeMenuItem i) => i.Title.DisplayString == item))
                {
                    newItems.Add(new ReaderModeMenuItem(item));
                }
            }
            // With no usable format the existing items are left unchanged rather than replaced by
            // an empty list.
            if (newItems.Count > 0)
            {
                SetItems(newItems);
            }
        }
        else
        {
            NLogger.Error(StringResources.Get(21320666), null, StringResources.Get(21320543), 89);
        }
    }

    /// <summary>
    /// Saves the selected format and closes the dialog
    /// </summary>
    public override void OnOk()
    {
        // Needs a selected item, since SelectedItem is dereferenced below. The index only goes to
        // the log and is -1 when the item is not in _listItems.
        int num = _listItems.IndexOf(base.SelectedItem);
        string text = base.SelectedItem.Title.DisplayString;
        NLogger.Debug($"{StringResources.Get(21320680)}{text}{StringResources.Get(21320576)}{num}", StringResources.Get(21320543), 97);
        // The display name is translated back to a format and stored; BookDownloadViewModel reads
        // this preference to pick the book location. This relies on the names built in
        // OnNavigatedTo translating back.
        DownloadFileFormatHelper.SetDownloadFileFormat(FileFormatNames.Translate(text));

        _fileManagerDialogService!.CloseDialog(false);
    }

    /// <summary>
    /// Handles back button press - closes the dialog. Back button text is "Cancel".
    /// </summary>
    public override void OnCancel()
    {
        _fileManagerDialogService!.CloseDialog(false);
    }

    /// <summary>
    /// Handles OK button click - closes the dialog
    /// </summary>
    /// <param name="parameter">Command parameter (not used)</param>
    private async void OnOkButtonClicked(object? parameter)
    {
        await _fileManagerDialogService!.CloseDialog(false);
    }
}
