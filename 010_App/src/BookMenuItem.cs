/*
 * A menu entry that opens its book. TriggerItem takes the first location that has a URL and is
 * available locally, and works out the file format. It then either navigates the main region to
 * the book reader or hands audio to an external launcher. The entry acts at most once: later
 * triggers return at once, even if the first one did nothing.
 */
using System;
using System.Linq;
using App.Bookshelf;
using CommonLib.Models;
using CommonLib.Models.Navigations.Regions;
using CommonLib.Services.Interfaces;
using CommonLib.ViewModels;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Helpers;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Services;

public partial class BookMenuItem : AbstractBaseMenuItemViewModel
{
    protected readonly INavigationService NavigationService;
    protected readonly IDolphinBookshelfService BookshelfService;
    protected readonly IReaderSettingsStore FormatResolver;
    /// <summary>
    /// Set on the first trigger before any check, so a second call does nothing even when the first
    /// found no readable location or no supported format.
    /// </summary>
    private bool _isTriggered;
    public readonly Book TargetBook;

    public BookMenuItem(Book book, INavigationService navigationService, IDolphinBookshelfService bookshelfService, IReaderSettingsStore formatResolver)
    {
        TargetBook = book;
        NavigationService = navigationService;
        BookshelfService = bookshelfService;
        FormatResolver = formatResolver;
        Title = new ReadableString(UiStrings.ReadBook);
    }

    public override void TriggerItem()
    {
        if (_isTriggered)
        {
            return;
        }
        _isTriggered = true;

        // A null TargetBook makes the null-conditional yield a null location, which is why both
        // are tested together below.
        Location? location = TargetBook?.LocationsList.FirstOrDefault(IsReadableLocation);
        if (location == null || TargetBook == null)
        {
            return;
        }

        // The format comes first from the content type. If the URL ends with either decoded suffix
        // and a non-blank file name can be taken from it, the format is replaced by the one
        // derived from that name's MIME type.
        FileFormatType format = FileFormatSupportHelper.GetFileFormatFromMimeType(location.ContentType);
        if (location.Url.EndsWith(StringDecoder.Decode(21331123), StringComparison.OrdinalIgnoreCase) || location.Url.EndsWith(StringDecoder.Decode(21331308), StringComparison.OrdinalIgnoreCase))
        {
            string fileName = ElementPredicateCache.GetFileName(location.Url);
            if (!string.IsNullOrWhiteSpace(fileName))
            {
                format = ElementPredicateCache.GetFileFormat(ElementPredicateCache.GetMimeType(fileName));
            }
        }

        switch (format)
        {
            case FileFormatType.Epub:
            case FileFormatType.Pdf:
            case FileFormatType.Text:
                // This is the name of the provider whose Id matches the book's ContentProviderId;
                // when none matches it is null, and null is still added as a parameter.
                string? providerName = BookshelfService.GetBooksProviders().FirstOrDefault(IsBookProvider)?.Name;
                NavigationParameters parameters = new NavigationParameters();
                // The reader view model receives the book, the resolved format and the provider
                // name under three keys, and opens as a new navigation in the main region.
                parameters.Add(StringDecoder.Decode(21320966), TargetBook);
                parameters.Add(StringDecoder.Decode(21330863), format);
                parameters.Add(StringDecoder.Decode(21329991), providerName);
                NavigationService.NavigateTo(typeof(BookReaderViewModel), parameters, null, NavigationType.NEW, RegionType.Main);
                return;
            case FileFormatType.Audio:
                OpenExternalBook(location);
                return;
            // Any other format does nothing, and the entry stays marked as triggered.
            default:
                return;
        }
    }

    /// <summary>
    /// A location the book can be read from: one on this machine.
    /// </summary>
    private static bool IsReadableLocation(Location location) => !string.IsNullOrEmpty(location.Url) && location.AvailableLocally;

    private bool IsBookProvider(ContentProvider provider) => provider.Id == TargetBook.ContentProviderId;

    /// <summary>
    /// Audio books play in the program the system gives them.
    /// </summary>
    private void OpenExternalBook(Location location) => LinkLauncher.Open(location.Url, TargetBook.Id);
}
