/*
 * Converts Cli-prefixed objects into the managed model types through extension methods named
 * Convert, which callers chain with dot syntax. The single-object converters hand the source
 * object to the model's constructor together with its child lists, after converting those lists
 * first. The location and name/value converters drop repeats, while the message parameter
 * converter keeps every entry. Some list converters return an empty list on null input, and the
 * rest fail on it.
 */
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Reader;
using System.Collections.Generic;
using System.Linq;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Helpers
{
    public static class CLIMapper
    {
        #region List converters
        /// <summary>
        /// Keeps the first location for each pair of content type and URL, in input order, and
        /// drops later duplicates even if their availability or size differ. A null list throws
        /// from the foreach.
        /// </summary>
        public static List<Location> Convert(this List<CliLocation> cliLocationList)
        {
            List<Location> locationList = new List<Location>();
            // Any scans the output built so far, so the cost grows with the square of the list
            // length.
            foreach (var cliLocation in cliLocationList)
            {
                // Only add unique objects
                if (!locationList.Any(x => x.ContentType == cliLocation.contentType && x.Url == cliLocation.url))
                {
                    var location = new Location(cliLocation.contentType, cliLocation.url, cliLocation.availableLocally, cliLocation.size);
                    locationList.Add(location);
                }
            }

            return locationList;
        }

        /// <summary>
        /// This uses the same rule as the location converter, so the first entry for each name and
        /// value pair wins. For example, [(a,1),(a,2),(a,1)] becomes [(a,1),(a,2)].
        /// </summary>
        public static List<MetaNvp> Convert(this List<CliMetaNvp> cliMetaNvpList)
        {
            List<MetaNvp> metaNvpList = new List<MetaNvp>();
            foreach (var cliMetaNvp in cliMetaNvpList)
            {
                // Only add unique objects
                if (!metaNvpList.Any(x => x.Name == cliMetaNvp.name && x.Value == cliMetaNvp.value))
                {
                    var metaNvp = new MetaNvp(cliMetaNvp.name, cliMetaNvp.value);
                    metaNvpList.Add(metaNvp);
                }
            }

            return metaNvpList;
        }

        /// <summary>
        /// Unlike the two converters above, this one copies every parameter, duplicates included,
        /// and keeps their order and selected flags.
        /// </summary>
        public static List<MessageParam> Convert(this List<CliMessageParam> cliMessageParamList)
        {
            List<MessageParam> MessageParamList = new List<MessageParam>();
            foreach (var cliMessageParam in cliMessageParamList)
            {
                var messageParam = new MessageParam(cliMessageParam.name, cliMessageParam.value, cliMessageParam.selected);
                MessageParamList.Add(messageParam);
            }

            return MessageParamList;
        }

        #endregion

        #region CLI to C# converters
        public static Message Convert(this CliMessage message)
        {
            return new Message(message, Convert(message.messageParamList));
        }

        /// <summary>
        /// The location and name/value lists are converted before the book is built, so both must
        /// be non-null.
        /// </summary>
        public static Book Convert(this CliBook book)
        {
            return new Book(book, Convert(book.location), Convert(book.metaNvp));
        }

        public static Issue Convert(this CliIssue issue)
        {
            return new Issue(issue, Convert(issue.location), Convert(issue.metaNvp));
        }

        public static Magazine Convert(this CliMagazine magazine)
        {
            return new Magazine(magazine, Convert(magazine.firstIssue), Convert(magazine.metaNvp));
        }

        /// <summary>
        /// Each element goes through the single-book overload, and a null list throws from Select.
        /// </summary>
        public static List<Book> Convert(this List<CliBook> books)
        {
            return books.Select(x => x.Convert()).ToList();
        }

        public static List<Magazine> Convert(this List<CliMagazine> magazines)
        {
            return magazines.Select(x => x.Convert()).ToList();
        }

        public static List<Issue> Convert(this List<CliIssue> issues)
        {
            return issues.Select(x => x.Convert()).ToList();
        }

        /// <summary>
        /// Each provider keeps its source object, and its root is converted through whichever
        /// overload matches that root's type.
        /// </summary>
        public static List<ContentProvider> Convert(this List<CliContentProvider> contentProviders)
        {
            return contentProviders.Select(x => new ContentProvider(x, x.root.Convert())).ToList();
        }

        /// <summary>
        /// Null gives an empty list rather than an exception, as with render info, pages and
        /// headings. Each category's render info and first child are converted through the matching
        /// overloads.
        /// </summary>
        public static List<Category> Convert(this List<CliCategory> categories)
        {
            if (categories == null)
                return new List<Category>();

            return
                categories.Select(
                    x => new Category(x.name, x.filter, x.renderInfo.Convert(), x.firstChild.Convert())).ToList();
        }

        public static List<RenderInfo> Convert(this List<CliRenderInfo> renderInfo)
        {
            if (renderInfo == null)
                return new List<RenderInfo>();

            return renderInfo.Select(x => new RenderInfo(x.name, x.value)).ToList();
        }

        public static BookPositionInformation Convert(this CliBookPositionInfo info)
        {
            return new BookPositionInformation(info);
        }

        /// <summary>
        /// Each page wraps its source object in the model constructor, and null input gives an
        /// empty list.
        /// </summary>
        public static List<PageInformation> Convert(this List<CliPageInformation> pages)
        {
            if (pages == null)
                return new List<PageInformation>();

            return pages.Select(x => new PageInformation(x)).ToList();
        }

        public static List<HeadingInformation> Convert(this List<CliHeadingInformation> headings)
        {
            if (headings == null)
                return new List<HeadingInformation>();

            return headings.Select(x => new HeadingInformation(x)).ToList();
        }

        /// <summary>
        /// The numeric type and status are cast straight to the model enums with no range check, so
        /// an unknown value comes through as an undefined enum member.
        /// </summary>
        public static BookActionResult Convert(this CliBookActionResult result)
        {
            return new BookActionResult((Models.Enums.BookActionType)result.type, (Models.Enums.BookActionResultStatus)result.status, result.message);
        }
        #endregion
    }
}
