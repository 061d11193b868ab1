/*
 * Presents one book as a checkable menu entry whose check mark mirrors whether the book is
 * available locally. Activating the entry re-reads that availability and then opens the book
 * information view, passing the book under the "book_key" parameter. Activation can come directly
 * through TriggerItem or through the checkbox command.
 */
using CommonLib.Models;
using CommonLib.Models.Navigations.Regions;
using CommonLib.Services.Interfaces;
using CommonLib.Helpers;
using CommonLib.Utils;
using CommonLib.ViewModels;
using CommonLib.Extensions;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;

namespace App.Bookshelf;

public sealed class
BookMenuItem : CheckableMenuItemViewModel
{
    private readonly INavigationService navigationService;

    private readonly Book book;

    private ImageSource icon;

    public
BookMenuItem(Book book, INavigationService navigationService) :
        base()
    {
        Title = new ReadableString(book.Title);
        this.navigationService = navigationService;
        this.book = book;

        // The bitmap is created before the thumbnail check, so Icon always holds an image object.
        // When the book has no thumbnail, that object stays uninitialised.
        BitmapImage thumbnailImage = new();
        if (!string.IsNullOrWhiteSpace(this.book.Thumbnail))
        {
            ActionHelper.SafeInvoke(() =>
            {
                thumbnailImage.BeginInit();
                thumbnailImage.UriSource = new Uri(this.book.Thumbnail);
                thumbnailImage.EndInit();
            });
        }
        icon = thumbnailImage;
        RefreshAvailability();
        CheckboxCommand = new DelegateCommand(OnCheckbox);
    }

    public ImageSource Icon
    {
        get => icon;
        set
        {
            icon = value;
            OnPropertyChanged(nameof(Icon));
        }
    }

    public override void
    TriggerItem()
    {
        // The check state is refreshed just before navigating, so the entry shows the book's
        // availability at the moment it is opened.
        RefreshAvailability();
        navigationService.NavigateTo(typeof(BookInfoViewModel), new()
        {
            { "book_key", book }
        }, null, NavigationType.NEW, default);
    }

    private void
    RefreshAvailability()
    {
        IsItemChecked = book.AvailableLocally;
    }

    private void
    OnCheckbox(object? parameter)
    {
        // Clicking the checkbox does not simply flip it. It triggers the item, which resets the
        // check to the book's availability and navigates.
        TriggerItem();
    }
}
