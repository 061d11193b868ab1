using System;
using System.Threading.Tasks;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Helpers;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Services;

/// <summary>
/// What the program's screens share while it runs: the bookshelf's downloads, with their
/// progress. It is released when the program exits.
/// </summary>
public sealed class ViewModelContext : IDisposable
{
    private readonly IDolphinBookshelfService _bookshelfService;

    public ViewModelContext(IDolphinBookshelfService bookshelfService)
    {
        _bookshelfService = bookshelfService;
        _bookshelfService.OnDownloadProgress += OnDownloadProgress;
    }

    public event EventHandler<double> ProgressChanged;

    /// <summary>
    /// Downloads the book's location of this content type.
    /// </summary>
    public Task HandleDownload(uint bookHandleId, string contentType, bool isCached, bool pingUrl)
    {
        return _bookshelfService.DownloadBookAsync(bookHandleId, contentType, isCached, pingUrl);
    }

    /// <summary>
    /// Downloads the book's default location; a book with none can't be downloaded.
    /// </summary>
    public async Task HandleDownload(uint bookHandleId)
    {
        Book book = await _bookshelfService.GetBookInfoAsync(bookHandleId);
        Location location = FileFormatSupportHelper.GetDefaultLocation(book.LocationsList) ?? throw new DownloadOperationException($"Book {bookHandleId} has no location to download.");
        await _bookshelfService.DownloadBookAsync(book, location);
    }

    /// <summary>
    /// Stops the download under way.
    /// </summary>
    public void AbortDownload()
    {
        _bookshelfService.AbortDownloadBook();
    }

    public void Dispose()
    {
        _bookshelfService.OnDownloadProgress -= OnDownloadProgress;
    }

    private void OnDownloadProgress(object sender, double progress) => ProgressChanged?.Invoke(this, progress);
}
