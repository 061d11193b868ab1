using System;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Wrappers
{
    /// <summary>
    /// Abstraction of Dolphin reader wrapper.
    /// </summary>
    public interface IDolphinReaderWrapper
    {
        /// <summary>
        /// Gets detailed information about the book.
        /// </summary>
        /// <returns><see cref="CliBookInformation"/>.</returns>
        CliBookInformation GetBookInformation();

        /// <summary>
        /// Obtain information of book position, relating to the current position.
        /// </summary>
        /// <returns><see cref="CliBookPositionInfo"/></returns>
        CliBookPositionInfo GetBookPositionInfo();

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
        double GetRelativePosition();

        /// <summary>
        /// Returns the heading level value related to the search result target index.
        /// </summary>
        /// <param name="index">The target index where the heading will be searched.</param>
        int GetSearchResultHeading(int index);

        /// <summary>
        /// Returns the page number related to the search result target index.
        /// </summary>
        /// <param name="index">The target index where the page (total value) will be searched.</param>
        int GetSearchResultPage(int index);

        /// <summary>
        /// Gets search results created from a previous search.
        /// Older results created from earlier searches would be deleted.
        /// If no results were found, the function will return zero.
        /// </summary>
        int GetSearchResultsCount();

        /// <summary>
        /// Returns the text placed right after the search result list content related to the target search index.
        /// </summary>
        /// <param name="index">Target index where the text will be searched.</param>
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
        /// This function should be called once after reader is created.
        /// </para>
        void InitializeUstReader(ReaderTheme theme);

        /// <summary>
        /// Loads a new book.
        /// </summary>
        /// <param name="bookPath">Book file URI.</param>
        /// <param name="mimeType">The book mime type.</param>
        /// <param name="loadContent">If <see langword="false"/> only validates if the book can be loaded without actually loading it or downloading it.</param>
        /// <returns>Operation result.</returns>
        bool LoadBook(string bookPath, string mimeType, bool loadContent=true);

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
        /// Set the javascript callback, which is called whenever a javascript is evaluated.
        /// </summary>
        /// <param name="javascript">Callback with the javascript string.</param>
        void SetJavascriptCallback(Action<string> javascript);

        /// <summary>
        /// Set the load resource callback, which is called when a resource is loaded.
        /// </summary>
        /// <param name="html">Callback with the html string.</param>
        void SetLoadResourceCallback(Action<string> html);

        /// <summary>
        /// Set information actions to be called in the log message.
        /// </summary>
        /// <param name="onLogMessage">Action to be called when a log message is updated.</param>
        void SetLoggerInfoActions(Action<HwLogInfo> onLogMessage);

        /// <summary>
        /// Set the render callback, which is called when a render occurs.
        /// </summary>
        /// <param name="onRenderAction">Action to be called when a render occurs.</param>
        void SetRenderCallback(Action<HwRenderCallback> onRenderAction);

        /// <summary>
        /// Includes a bookmark on the actual position of the book.
        /// </summary>
        /// <para>
        /// For the time being, parameter type will not be considered. <br />
        ///  If &gt; 0, then the bookmark is complete; if 0, then it is partial
        /// </para>
        /// <param name="id">Bookmark ID </param>
        /// <param name="type">Bookmark type. </param>
        /// <param name="col">Not used yet, reserved for future uses</param>
        /// <returns>Operation result.</returns>
        bool AddBookmark(int id, int type, string col);

        /// <summary>
        /// Removes a book from the book. </summary>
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
        /// <returns>The content text of the bookmark.</returns>
        string GetBookmarkText(int id);

        /// <summary>
        /// Obtains the page text from an existing bookmark.
        /// </summary>
        /// <param name="id">Bookmark ID</param>
        /// <returns>The page text of the bookmark.</returns>
        string GetBookmarkPageText(int id);

        /// <summary>
        /// Obtains the bookmark count.
        /// </summary>
        /// <returns>Total number of bookmarks.</returns>
        int GetBookmarkCount();

        /// <summary>
        /// Reads a bookmark file and adds its contents in the current book.<br/>
        /// If there are any, they are merged.
        /// </summary>
        /// <param name="streamId">StreamId that will be loaded.</param>
        /// <returns>Operation result.</returns>
        bool ReadBookmark(uint streamId);

        /// <summary>
        /// Writes a bookmark file with contents from current Book.
        /// </summary>
        /// <param name="streamId">StreamId that serves as the destination.</param>
        /// <returns>Operation result.</returns>
        bool WriteBookmarks(uint streamId);

        /// <summary>
        /// Retrieve a new stream id to be used for reading bookmarks.
        /// </summary>
        /// <returns>StreamId that should be used with ReadBookmarks operations</returns>
        uint GetNewReadStream();

        /// <summary>
        /// Retrieve a new stream id to be used for bookmarks<br/>
        /// When the method is called multiple times with no wrappers in between a defined thread bound is returned<br/>
        /// In order to use it, you must WrapBook according to the desired format.
        /// </summary>
        /// <param name="filename">Target file to be read/written</param>
        /// <returns>StreamId that should be used with ReadBookmarks and WriteBookmarks operations</returns>
        uint LoadFileStream(string filename);

        /// <summary>
        /// After work with a Book is complete it can be destroyed to save resources.
        /// </summary>
        /// <param name="streamId">StreamID released by "LoadFileStream"</param>
        /// <returns>Operation result.</returns>
        bool DestroyStream(uint streamId);

        /// <summary>
        /// Retrieve a new stream id for an NEW file to be used for bookmarks<br/>
        /// This file will be COMPLETLY OVERWRITEN and do not need to exist<br/>
        /// In order to use it, you must WrapBook according to the desired format.
        /// </summary>
        /// <param name="filename">Target file to be written</param>
        /// <returns>StreamId that should be used with ReadBookmarks and WriteBookmarks operations</returns>
        uint GetNewWriteFileStream(string filename);

        /// <summary>
        /// Sets the position changed callback to handle position information.
        /// </summary>
        /// <param name="callback">Callback function to handle the position information.</param>
        void SetOnPositionChangedCallBack(Action<CliPositionChangedInfo> callback);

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

        /// <summary>
        /// Sets callback that changes the UI about changes in the audio player.
        /// </summary>
        /// <param name="callback">Callback used to change UI accordingly.</param>
        void SetOnAudioPlaybackStateChangedCallback(Action<bool> callback);
    }
}
