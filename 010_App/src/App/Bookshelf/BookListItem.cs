/*
 * Wraps a book as a bookshelf list entry. The constructor builds its title and an icon image,
 * loading the thumbnail URI when one is set. DeleteAsync removes the book and reports success as a
 * bool.
 */
using System;
using System.Threading.Tasks;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.Helpers;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Zaltaria.NLogger;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Exceptions;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Services;

namespace App.Bookshelf
{
    public sealed partial class BookListItem : global::BookMenuItem
    {
        private ImageSource icon;

        public ImageSource Icon
        {
            get => icon;
            set
            {
                icon = value;
                OnPropertyChanged(StringDecoder.bfz(21316079));
            }
        }

        public async Task<bool> DeleteAsync()
        {
            try
            {
                // Format removal runs first, then the bookshelf delete. If the delete throws the
                // delete-failed exception, this returns false and the location links are left in
                // place. Other exceptions propagate to the caller.
                await FormatResolver.RemoveAsync(TargetBook.Id);

                await BookshelfService.DeleteBookAsync(TargetBook);

                TargetBook.LocationsList.ForEach(CleanupLocation);
                return true;
            }
            catch (DolphinDeleteBookFailedException exception)
            {
                Zaltaria.NLogger.NLogger.Error(String.Concat(StringDecoder.bfz(21315988), TargetBook.Id), exception);
                return false;
            }
        }

        private void CleanupLocation(Location location)
        {
            LinkLauncher.Remove(location.Url, TargetBook.Id);
        }

        public BookListItem(Book book, INavigationService navigationService, IDolphinBookshelfService bookshelfService, IReaderSettingsStore settingsStore) : base(book, navigationService, bookshelfService, settingsStore)
        {
            Title = new ReadableString(TargetBook.Title);
            var thumbnail = new BitmapImage();
            // With a blank or missing thumbnail, the icon is still an empty BitmapImage rather
            // than null.
            if (!string.IsNullOrWhiteSpace(TargetBook.Thumbnail))
            {
                ActionHelper.SafeInvoke(() => LoadThumbnail(thumbnail));
            }
            icon = thumbnail;
        }
    

        /// <summary>
        /// The book's thumbnail picture.
        /// </summary>
        private void LoadThumbnail(BitmapImage thumbnail)
        {
            // UriSource must be set between BeginInit and EndInit. The Uri constructor needs an
            // absolute URI string.
            thumbnail.BeginInit();
            thumbnail.UriSource = new Uri(TargetBook.Thumbnail);
            thumbnail.EndInit();
        }
    }
}
