/*
 * Shows the books returned by the bookshelf service as a title-sorted menu and lets the user
 * delete the selected one or open its first location. On navigation a please-wait dialog runs
 * LoadBooks, which clears the list, fetches the books and wraps each in a BookListItem. If there
 * are none, it closes the dialog, navigates back and shows a message. Deletion goes through the
 * item's own DeleteAsync. On success the item is dropped and, unless the list is now empty, the
 * whole list is fetched again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using CommonLib.Models;
using CommonLib.ViewModels;
using CommonLib.Services.Interfaces;
using System.Windows.Controls;
using FileManagerLib;
using FileManagerLib.Services.Interface;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Services;
using Zaltaria.NLogger;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.EntityFrameworkCore;
using App.Bookshelf;

/// <summary>
/// Menu for removing a book from the Dolphin library
/// </summary>
public sealed partial class BookshelfViewModel : DialogMenuViewModel
{
    private readonly IDolphinBookshelfService _dolphinBookshelfService;
    private readonly IReaderSettingsStore _settingsStore;

    public BookshelfViewModel(INavigationService navigationService, IDolphinBookshelfService dolphinBookshelfService, IFileManagerDialogService fileManagerDialogService, IReaderSettingsStore settingsStore) : base(navigationService, fileManagerDialogService)
    {
        _dolphinBookshelfService = dolphinBookshelfService;
        _settingsStore = settingsStore;
        HeaderTitle = UiStrings.FILE_MANAGER_LABEL_DELETE_BOOK;
    }

    public override void OnNavigatedTo(NavigationContext navigationContext)
    {
        // Resets the selection before the base handling so each visit starts at the first entry.
        SelectedIndex = 0;
        base.OnNavigatedTo(navigationContext);
        DialogService.ShowPleaseWaitDialog(UiStrings.PLEASE_WAIT, LoadBooks);
    }

    private async Task LoadBooks()
    {
        // Clearing first means a reload after a deletion rebuilds the list instead of appending to
        // it.
        _listItems.Clear();

        // retrieve a list of books
        var books = await _dolphinBookshelfService.GetBooksAsync();
        if (books.Count > 0)
        {
            // The header shows the fetched count, e.g. 3 books formats the label with 3.
            HeaderTitle = string.Format(UiStrings.FILE_MANAGER_LABEL_DELETE_NR_OF_BOOKS_MENU, books.Count);
            NLogger.Info($"Fetched {books.Count} books", NameOfManagedClass());
            // Sorts ascending by title with the string's default comparison.
            books.Sort((x,y) => x.Title.CompareTo(y.Title));
            SetItems(books.Select(CreateBookItem));
            // The wait dialog closes only after the items are set, so it covers the whole fetch.
            await DialogService.CloseDialog();
        }
        else
        {
            // no point in keeping this page open
            NLogger.Info("No books were found!", NameOfManagedClass());
            // Closes the wait dialog before leaving the page, then shows the message after
            // navigating back.
            await DialogService.CloseDialog();
            _navigationService.NavigateBack();
            DialogService.ShowGenericMessageBox(UiStrings.FILE_MANAGER_ALERT_NO_BOOKS_FOUND);
        }
    }

    /// <summary>
    /// Async void, so DeleteSelectedItem returns before the deletion and any reload have finished.
    /// </summary>
    private async void RemoveBook(BookListItem item)
    {
        if (await item.DeleteAsync())
        {
            // The item is removed locally first so the check below sees the post-deletion count;
            // with one item left the count becomes 0 and the page closes instead of reloading.
            _listItems.Remove(item);
            DialogService.ShowGenericMessageBox(UiStrings.FILE_MANAGER_CONFIRMATION_DELETE_BOOK_SUCCESSFUL);
            if (_listItems.Count == 0)
            {
                _navigationService.NavigateBack();
            }
            else
            {
                // Re-fetches from the service, which also refreshes the count in the header.
                DialogService.ShowPleaseWaitDialog(UiStrings.PLEASE_WAIT, LoadBooks);
            }
        }
        else
        {
            DialogService.ShowGenericMessageBox(string.Format(UiStrings.FILE_MANAGER_CONFIRMATION_DELETE_BOOK_UNSUCCESSFUL, item.TargetBook.Title));
        }
    }

    private string NameOfManagedClass() => nameof(BookshelfViewModel);

    private AbstractBaseMenuItemViewModel CreateBookItem(Book book) => new BookListItem(book, _navigationService, _dolphinBookshelfService, _settingsStore);

    /// <summary>
    /// Deletes the selected book from the bookshelf.
    /// </summary>
    public void DeleteSelectedItem()
    {
        // Nothing happens when there is no selection or the selection is not a book item.
        if (_selectedItem is BookListItem item)
        {
            RemoveBook(item);
        }
    }

    /// <summary>
    /// Opens the selected book's first location.
    /// </summary>
    public void OpenPageInBrowser()
    {
        // Only the first location is used; a book with no locations is ignored.
        if (_selectedItem is BookListItem item && item.TargetBook.LocationsList.FirstOrDefault() is Location location)
        {
            LinkLauncher.Open(location.Url, item.TargetBook.Id);
        }
    }
}
