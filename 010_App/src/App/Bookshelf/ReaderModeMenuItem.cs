/*
 * Builds a menu item titled with the given text after removing every match of the open-document
 * suffix, which is used as a regex pattern; triggering the item does nothing.
 */
using System.Text.RegularExpressions;
using CommonLib.ViewModels;
using CommonLib.Models;

namespace App.Bookshelf
{
    public sealed class ReaderModeMenuItem : AbstractBaseMenuItemViewModel
    {
        public ReaderModeMenuItem(string text)
        {
            string openDocumentSuffix = StringResources.LIB_OPEN_DOCUMENT_SUFFIX;

            if (Regex.IsMatch(text, openDocumentSuffix))
            {
                text = Regex.Replace(text, openDocumentSuffix, string.Empty);
            }

            Title = new ReadableString(text);
        }

        public override void TriggerItem()
        {
        }
    }
}
