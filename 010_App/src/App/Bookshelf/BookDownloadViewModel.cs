using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;
using FileManagerLib.Services.Interface;
using Zaltaria.NLogger;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Exceptions;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Helpers;

namespace App.Bookshelf;

/// <summary>
/// View model for the book download dialog.
/// Downloads the current book in the selected file format and reports the progress.
/// </summary>
public sealed class BookDownloadViewModel : DialogViewModelBase2
{
    private Book? _book; // Current book

    private bool _isAudioBook = false; // Indicates if audio book is requested

    /// <summary>
    /// Initializes a new instance of the BookDownloadViewModel class.
    /// </summary>
    public BookDownloadViewModel(INavigationService? navigationService, IFileManagerDialogService? fileManagerDialogService, ViewModelContext viewModelContext)
        : base(navigationService, fileManagerDialogService, viewModelContext)
    {
    }

    /// <summary>
    /// Called when navigating to this dialog. Extracts the book from navigation parameters and starts the download.
    /// </summary>
    /// <param name="navigationContext">The navigation context containing parameters.</param>
    public override async void OnNavigatedTo(NavigationContext navigationContext)
    {
        // When the parameter is missing or is not a Book, the book from an earlier navigation
        // stays in use; if there is none, DownloadBookAsync logs an error and returns.
        if (navigationContext.NavigationParameters?[StringResources.Get(21319673)] is Book book)
        {
            this._book = book;
        }

        // True only when the book has an "OpenFormat" entry whose value matches
        // case-insensitively; a missing book or entry gives false.
        _isAudioBook = _book?.MetaNvpList.FirstOrDefault((MetaNvp x) => x.Name == "OpenFormat")?.Value.Equals(StringResources.Get(21319575), StringComparison.OrdinalIgnoreCase) ?? false;
        await DownloadBookAsync();
    }

    /// <summary>
    /// Logs the request and forwards it to the download service when a book is set.
    /// </summary>
    public override void ReleaseDownload()
    {
        NLogger.Info(StringResources.Get(21319581), StringResources.Get(21319199), 40);
        if (_book != null)
        {
            _downloadService.AbortDownload();
        }
    }

    /// <summary>
    /// Downloads the current book:
    /// 1. Find the book location that matches the selected download format
    /// 2. Start progress monitoring
    /// 3. Download the book content
    /// 4. Run the extra download step for audio books
    /// 5. Close the dialog
    /// </summary>
    public override async Task DownloadBookAsync()
    {
        if (_book == null)
        {
            NLogger.Error(StringResources.Get(21319244), null, StringResources.Get(21319199), 51);
            return;
        }

        // The format is the stored preference written by the format selection dialog. When the
        // book offers no location for it, nothing is downloaded and the dialog stays open.
        Location? locationFromFormatType = FileFormatSupportHelper.GetLocationFromFormatType(_book.LocationsList, DownloadFileFormatHelper.GetDownloadFileFormat().ToString());
        if (locationFromFormatType == null)
        {
            NLogger.Error(StringResources.Get(21319325), null, StringResources.Get(21319199), 58);
            return;
        }

        NLogger.Info($"{StringResources.Get(21319511)}{locationFromFormatType.ContentType}", StringResources.Get(21319199), 62);
        // Subscribed only after both checks pass, so the early returns above leave no handler
        // behind; the finally block removes it on every other path.
        _downloadService.ProgressChanged += new EventHandler<double>(OnDownloadProgressChanged);
        ProgressMessage = UiStrings.DownloadInProgress();
        ProgressBarValue = 0.0;
        try
        {
            // Reset progress before starting download
            OnDownloadProgressChanged(null, 0.0);

            await _downloadService.HandleDownload(_book.Handle.Id, locationFromFormatType.ContentType, true, false);

            // The extra step runs only after the first download has completed without throwing.
            if (_isAudioBook)
            {
                await _downloadService.HandleDownload(_book.Handle.Id);
            }

            // Close dialog after download complete
            NLogger.Info(StringResources.Get(21319521), StringResources.Get(21319199), 78);
            await _dialogService!.CloseDialog(true);
        }
        catch (DownloadOperationException)
        {
            await _dialogService!.CloseDialog(false);
        }
        catch (DolphinDownloadBookAbortedException aborted)
        {
            NLogger.Error(StringResources.Get(21319427), aborted, StringResources.Get(21319199), 88);
        }
        catch (DolphinDownloadBookFailedException ex)
        {
            // Show the message of the failure when there is one, otherwise a generic one,
            // then close the dialog.
            if (!string.IsNullOrEmpty(ex.DolphinMessage))
            {
                _dialogService!.ShowGenericMessageBox(ex.DolphinMessage);
            }
            else
            {
                NLogger.Error(StringResources.Get(21319644), ex, StringResources.Get(21319199), 98);
                _dialogService!.ShowGenericMessageBox(UiStrings.DownloadFailed());
            }
            await _dialogService!.CloseDialog(false);
        }
        catch (DolphinDownloadBookInvalidUrlException invalidUrl)
        {
            NLogger.Error(StringResources.Get(21319487), invalidUrl, StringResources.Get(21319199), 105);
        }
        finally
        {
            // Delegates compare by target and method, so this new instance removes the one added
            // above; without it, each download would add another handler.
            _downloadService.ProgressChanged -= new EventHandler<double>(OnDownloadProgressChanged);
        }
    }
}
