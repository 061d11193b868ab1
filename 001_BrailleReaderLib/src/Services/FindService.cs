/*
 * Finds and replaces exact, ordinal matches of a search string in document text, reporting each
 * hit's position and length as a FindMatch. FindNext scans forward and FindPrevious scans backward
 * from a caller-supplied index. ReplaceAll rewrites every match. No state is kept, so calls may
 * come in any order. Empty or null content or search text gives no match, or returns the content
 * unchanged.
 */
using BrailleReaderLib.Services.Interface;
using System;
using System.Linq;

namespace BrailleReaderLib.Services
{
    public class FindService : IFindService
    {
        public FindService()
        {
        }

        public FindMatch? FindNext(string content, string searchText, int startIndex)
        {
            if (string.IsNullOrEmpty(content) || string.IsNullOrEmpty(searchText))
            {
                return null;
            }

            // Clamping keeps out-of-range starts from throwing: a start of 50 on 10-character
            // content becomes 10, which finds nothing.
            int boundedIndex = Math.Clamp(startIndex, 0, content.Length);
            int matchIndex = content.IndexOf(searchText, boundedIndex, StringComparison.Ordinal);

            return matchIndex >= 0
                ? new FindMatch(matchIndex, searchText.Length)
                : null;
        }

        public FindMatch? FindPrevious(string content, string searchText, int startIndex)
        {
            if (string.IsNullOrEmpty(content) || string.IsNullOrEmpty(searchText))
            {
                return null;
            }

            if (startIndex < 0)
            {
                return null;
            }

            // LastIndexOf needs an index no greater than the last character, and a match must end
            // at or before it: in "abcabc", "bc" from 4 gives 1.
            int boundedIndex = Math.Min(startIndex, content.Length - 1);
            int matchIndex = content.LastIndexOf(searchText, boundedIndex, StringComparison.Ordinal);

            return matchIndex >= 0
                ? new FindMatch(matchIndex, searchText.Length)
                : null;
        }

        public string ReplaceAll(string content, string searchText, string replaceText)
        {
            if (string.IsNullOrEmpty(content) || string.IsNullOrEmpty(searchText))
            {
                return content;
            }

            return content.Replace(searchText, replaceText, StringComparison.Ordinal);
        }
    }
}
