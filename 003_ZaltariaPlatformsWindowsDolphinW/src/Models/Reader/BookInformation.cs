/*
 * Describes a book's page and heading counts together with its page list and table of contents,
 * all fixed once the object is constructed.
 */
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Helpers;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Reader
{
    [ExcludeFromCodeCoverage]
    public class BookInformation(uint pageCount, uint headingCount, List<PageInformation> pages, List<HeadingInformation> tableOfContents)
    {
        /// <summary>
        /// The page and heading lists of info pass through the Convert extension from the Helpers
        /// namespace before reaching the primary constructor.
        /// </summary>
        public BookInformation(CliBookInformation info) : this(info.pageCount, info.headingCount, info.pages.Convert(), info.tableOfContents.Convert())
        {
        }

        public uint PageCount { get; } = pageCount;

        public uint HeadingCount { get; } = headingCount;

        public List<PageInformation> Pages { get; } = pages;

        public List<HeadingInformation> TableOfContents { get; } = tableOfContents;
    }
}
