using System;
using System.Threading.Tasks;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Events.Args;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Reader;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Services
{
    /// <summary>
    /// Service defining Reader API.
    /// </summary>
    public interface IDolphinReaderService
    {
        /// <summary>
        /// Occurs when a log message is emitted asynchronously.
        /// </summary>
        event EventHandler<LoggingEventArgs> OnLogging;

        /// <summary>
        /// Occurs when a javascript injection is started.
        /// </summary>
        event EventHandler<JavascriptCallbackEventArgs> OnJavascript;

        /// <summary>
        /// Occurs when the document is about to load all resources.
        /// </summary>
        event EventHandler<ResourceLoadedEventArgs> ResourceLoaded;

        /// <summary>
        /// Occurs when the reader position in book is changed.
        /// </summary>
        event EventHandler<PositionChangedEventArgs> OnPositionChanged;

        /// <summary>
        /// Occurs when the audio playback state is changed.
        /// </summary>
        event EventHandler<AudioPlaybackStateChangedEventArgs> OnAudioPlaybackStateChanged;

        /// <summary>
        /// Occurs when the document is fully loaded.
        /// </summary>
        event EventHandler DocumentLoaded;

        /// <summary>
        /// Gets detailed information about the book.
        /// </summary>
        /// <returns>Book information or <see langword="null"/> if fails.</returns>
        BookInformation GetBookInformation();

        /// <summary>
        /// Obtain information of book position, relating to the current position.
        /// </summary>
        /// <returns> Book position information or <see langword="null"/> if fails.</returns>
        BookPositionInformation GetBookPositionInfo();

        /// <summary>
        /// Closes the current book and sync its state with the cloud.
        /// </summary>
        void CloseBook();

        /// <summary>
        /// Executes a JavaScript string in the current context of the rendered page.
        /// </summary>
        /// <param name="javascript">JavaScript code String to be executed.</param>
        void EvaluateJavascript(string javascript);

        /// <summary>
        /// Calculation of the relative position, as regards the whole content of the book.
        /// </summary>
        /// <returns>Position relativity on the book content.</returns>
        double GetRelativePosition();

        /// <summary>
        /// Returns the heading level value related to the search result target index.
        /// </summary>
        /// <param name="index">The target index where the heading will be searched.</param>
        /// <returns>Heading level value.</returns>
        int GetSearchResultHeading(int index);

        /// <summary>
        /// Returns the page number related to the search result target index.
        /// </summary>
        /// <param name="index">The target index where the page (total value) will be searched.</param>
        /// <returns>Total of current page of search result.</returns>
        int GetSearchResultPage(int index);

        /// <summary>
        /// Gets search results created from a previous search.
        /// Older results created from earlier searches would be deleted.
        /// If no results were found, the function will return zero.
        /// </summary>
        /// <returns>Total of search results listed.</returns>
        int GetSearchResultsCount();

        /// <summary>
        /// Returns the text placed right after the search result list content related to the target search index.
        /// </summary>
        /// <param name="index">Target index where the text will be searched.</param>
        /// <returns>Text searched right after the list of search results.</returns>
        string GetSearchResultText(int index);

        /// <summary>
        /// Navigates to the beginning ot the book.
        /// </summary>
        /// <returns>
        /// Operation result.<br/> <see langword="true"/> if the navigation was successful or <see langword="false"/> otherwise.
        /// The navigation will fail if no book is currently loaded or the book cannot be read.
        /// </returns>
        bool GoToBeginningOfBook();

        /// <summary>
        /// Navigates to the end ot the book.
        /// </summary>
        /// <returns>
        /// Operation result.<br/> <see langword="true"/> if the navigation was successful or <see langword="false"/> otherwise.
        /// The navigation will fail if no book is currently loaded or the book cannot be read.
        /// </returns>
        bool GoToEndOfBook();

        /// <summary>
        /// Relocates the position to the beginning of the target heading.
        /// </summary>
        /// <param name="position">Position (target index) the heading starts.</param>
        bool HeadingsNavigateTo(int position);

        /// <summary>
        /// Initializes the reader UST.
        /// </summary>
        /// <para>
        /// This functions should be called whenever the theme is changed.
        /// </para>
        /// <param name="theme"><see cref="ReaderTheme"/></param>
        void InitializeUstReader(ReaderTheme theme);

        /// <summary>
        /// Loads a new book.
        /// </summary>
        /// <param name="bookPath">Book file URI.</param>
        /// <param name="mimeType">The book mime type.</param>
        /// <param name="loadContent">If <see langword="false"/> only validates if the book can be loaded without actually loading it or downloading it.</param>
        /// <param name="startPosition">The position where the reader should be initialized when first loading a book</param>
        /// <returns>Operation status.</returns>
        Task<OperationStatus> LoadBookAsync(string bookPath, string mimeType, bool loadContent=true, double? startPosition=null);

        /// <summary>
        /// Navigates to the next heading.
        /// </summary>
        /// <param name="level">The heading level.</param>
        /// <returns>Operation result.</returns>
        bool NavigateNextHeading(int level);

        /// <summary>
        /// Navigates to the previous heading.
        /// </summary>
        /// <param name="level">The heading level.</param>
        /// <returns>Operation result.</returns>
        bool NavigatePreviousHeading(int level);

        /// <summary>
        /// Navigates to the indicated bookmark.
        /// </summary>
        /// <param name="id">Bookmark ID</param>
        /// <returns>Operation result.</returns>
        bool NavigateToBookmark(int id);

        /// <summary>
        /// Navigate to headings, pages and tables.
        /// </summary>
        /// <param name="navigationMode"><see cref="ReaderNavigationMode"/></param>
        /// <param name="forward">Boolean value indicating the new position.<br/>
        /// If <see langword="true"/> the result is a position after the current;<br/>
        /// If <see langword="false"/> the result is a position before the current.
        /// </param>
        /// <returns>Operation result.</returns>
        bool NavigationOfMode(ReaderNavigationMode navigationMode, bool forward);

        /// <summary>
        /// Navigates the cursor position to where the search result target index is placed.
        /// </summary>
        /// <param name="index">Position where the cursor will be placed.</param>
        bool NavigateToSearchResult(int index);

        /// <summary>
        /// Callback is called when a redraw operation is issued or when native code requests that the Flutter view scroll at the specified offset.
        /// </summary>
        /// <param name="renderCallback"><see cref="HwRenderCallback"/></param>
        void OnRenderCallback(HwRenderCallback renderCallback);

        /// <summary>
        /// Navigates to a book page.
        /// </summary>
        /// <param name="page">Page number.</param>
        /// <returns>Operation result.</returns>
        bool PagesNavigateTo(int page);

        /// <summary>
        /// Navigates to a relative position.
        /// </summary>
        /// <param name="position">Value ranging from 0.0 to 1.0.</param>
        /// <returns>Operation result.</returns>
        bool RelativePositionNavigateTo(double position);

        /// <summary>
        /// Perform a search with ignore case sensitivity option as its main feature.
        /// </summary>
        /// <param name="search">Expression to be searched.</param>
        /// <returns>Operation result.</returns>
        bool SearchIgnoreCase(string search);

        /// <summary>
        /// Loads a bookmark file and adds its contents in the current book.<br/>
        /// If there are any, they are merged.
        /// </summary>
        /// <param name="bookmarkPath">Bookmarks file URI.</param>
        /// <returns>Number of imported bookmarks.</returns>
        int LoadBookmarks(string bookmarkPath);

        /// <summary>
        /// Save bookmarks to a new bookmark file.
        /// </summary>
        /// <param name="bookmarkPath">Bookmark file URI.</param>
        void SaveBookmarks(string bookmarkPath);

        /// <summary>
        /// Includes a bookmark on the actual position of the book.
        /// </summary>
        /// <para>
        /// For the time being, parameter type will not be considered. <br />
        ///  If &gt; 0, then the bookmark is complete; if 0, then it is partial
        /// </para>
        /// <param name="id">Bookmark ID </param>
        /// <param name="type">Bookmark type</param>
        /// <param name="col">Not used yet, reserved for future uses</param>
        /// <returns>Operation result.</returns>
        bool AddBookmark(int id, int type, string col);

        /// <summary>
        /// Removes a book from the book.
        /// </summary>
        /// <param name="id">Bookmark ID</param>
        /// <returns>Operation result.</returns>
        bool RemoveBookmark(int id);

        /// <summary>
        /// Returns the bookmark which the current position is in.
        /// </summary>
        /// <param name="type"> Book type<br /> Leaving 0 retrieves all of them.</param>
        /// <returns>Bookmark id</returns>
        int GetBookmarkAtCurrentPosition(int type);

        /// <summary>
        /// Obtains the content from an existing bookmark.
        /// </summary>
        /// <param name="id">Bookmark ID</param>
        /// <returns>A string from the selected bookmark.</returns>
        string GetBookmarkText(int id);

        /// <summary>
        /// Obtains the page text from an existing bookmark.
        /// </summary>
        /// <param name="id">Bookmark ID</param>
        /// <returns>The page text of the bookmark.</returns>
        string GetBookmarkPageText(int id);

        /// <summary>
        /// Obtains the bookmark count
        /// </summary>
        /// <returns>Total number of bookmarks.</returns>
        int GetBookmarkCount();

        /// <summary>
        /// Attempt to starts playing the digital audiobook.
        /// </summary>
        /// <returns>Operation result.</returns>
        bool Play();

        /// <summary>
        /// Attempt to stops playing the digital audiobook.
        /// </summary>
        /// <returns>Operation result.</returns>
        bool Stop();

        /// <summary>
        /// Checks if the digital audiobook is being played at the moment.
        /// </summary>
        /// <returns>Operation result.</returns>
        bool IsPlaying();

        /// <summary>
        /// Change the digital audiobook playback speed, while playing it.
        /// </summary>
        /// <returns>Operation result.</returns>
        bool SetAudioSpeed(double speed);
    }
}
