/*
 * Menu entry that downloads a book. With no internet connection it only shows a message. When the
 * format setting asks every time, it first lets the user pick a format from the book's locations.
 * It then shows the download dialog with the book and calls the supplied callback once that dialog
 * returns.
 */
using App.Bookshelf;
using CommonLib.Models;
using CommonLib.Resources;
using CommonLib.Services.Interfaces;
using CommonLib.ViewModels;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Helpers;
using System;
using System.Windows;

public sealed class OpenBookMenuItemViewModel : AbstractBaseMenuItemViewModel
{
    private readonly INavigationService _navigationService;
    private readonly IDialogService _dialogService;
    private readonly Book _book;
    private readonly Action _onDownloadClosed;

    public OpenBookMenuItemViewModel(Book book, INavigationService navigationService, IDialogService dialogService, Action onDownloadClosed)
    {
        _navigationService = navigationService;
        _dialogService = dialogService;
        _onDownloadClosed = onDownloadClosed;
        _book = book;
        Title = new ReadableString(UiStrings.open_book);
    }

    public override void TriggerItem()
    {
        if (!PlaceholderViewModel.IsInternetAvailable())
        {
            _dialogService.ShowGenericMessageBox(strings.CheckInternetAccess);
            return;
        }

        if (DownloadFileFormatHelper.GetDownloadFileFormat() == FileFormatType.AskEveryTime)
        {
            var formatParameters = new NavigationParameters();
            formatParameters.Add(StringDecoder.bfz(21320337), _book.LocationsList);
            _dialogService.ShowDialog(typeof(FormatSelectionViewModel), UiStrings.select_format, formatParameters, SizeToContent.WidthAndHeight, WindowStartupLocation.CenterOwner, false, false);

            // The setting is read again after the format dialog; if it still reads AskEveryTime,
            // the download is abandoned and the callback is not called.
            if (DownloadFileFormatHelper.GetDownloadFileFormat() == FileFormatType.AskEveryTime)
                return;
        }

        var downloadParameters = new NavigationParameters();
        downloadParameters.Add(StringDecoder.bfz(21319673), _book);
        _dialogService.ShowDialog(typeof(BookDownloadViewModel), UiStrings.download_book, downloadParameters, SizeToContent.Manual, WindowStartupLocation.CenterOwner, false, false);
        // Reached only after the download dialog's ShowDialog call returns; the early returns
        // above skip it.
        _onDownloadClosed();
    }
}
