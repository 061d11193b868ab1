/*
 * Shows one category's books page by page in a dialog menu. OnNavigatedTo takes a CategoryEntry
 * from the navigation parameters and starts ReloadItemsAsync. ReloadItemsAsync fetches books from
 * the content service with a timeout and one retry for an empty browse result, then PopulateBooks
 * fills the list and adds entries for the previous and next page. Choosing a page entry stores its
 * index on the category and reloads, or goes back once the index falls below 1. StartSearch swaps
 * the category for one built from a typed query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using App.Bookshelf;
using CommonLib.Extensions;
using CommonLib.Models;
using CommonLib.Models.Navigations.Regions;
using CommonLib.Services.Interfaces;
using CommonLib.ViewModels;
using FileManagerLib.Services.Interface;
using Zaltaria.NLogger;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;

public sealed partial class BookSelectionViewModel : DialogMenuViewModel
{
    /// <summary>
    /// Each attempt gets its own window, so a first try and a retry together can wait up to 30
    /// seconds.
    /// </summary>
    private const int RequestTimeoutSeconds = 15;

    private readonly IContentService _contentService;
    /// <summary>
    /// Null until navigation supplies a category; a search replaces it.
    /// </summary>
    private CategoryEntry _category;

    public BookSelectionViewModel(INavigationService navigationService, IFileManagerDialogService fileManagerDialogService, IContentService contentService) : base(navigationService, fileManagerDialogService)
    {
        _contentService = contentService;
        HeaderTitle = string.Empty;
    }

    public override void OnNavigatedTo(NavigationContext navigationContext)
    {
        base.OnNavigatedTo(navigationContext);
        // Without a CategoryEntry under this key, the earlier _category stays, and with none at
        // all the reload only clears the list.
        if (navigationContext.NavigationParameters?[StringDecoder.Decode(21318002)] is CategoryEntry category)
        {
            _category = category;
            HeaderTitle = category.Title;
        }
        // Not awaited, so this method returns before any books arrive.
        ReloadItemsAsync();
    }

    public override void TriggerSelectedItem()
    {
        if (_selectedItem is PageMenuItemViewModel pageItem)
        {
            // The index is stored before the check: picking "previous" on page 1 stores 0, then
            // leaves for the main region.
            _category?.SetPageIndex(pageItem.pageIndex);
            if (pageItem.pageIndex < 1)
            {
                _navigationService.NavigateBack(RegionType.Main);
                NLogger.Debug(StringDecoder.Decode(21316756), StringDecoder.Decode(21317537), 68);
                return;
            }
            // The page entry is still selected, so the reload fetches that entry's bookSource at
            // its pageIndex.
            ReloadItemsAsync();
            return;
        }
        _selectedItem?.TriggerItem();
    }

    private async Task CloseDialogAsync()
    {
        await DialogService.CloseDialog(false);
        _navigationService.NavigateBack(RegionType.Main);
    }

    private async Task ReloadItemsAsync()
    {
        _listItems.Clear();
        // A selected page entry takes precedence over _category as the source of category and
        // page.
        if (_selectedItem is PageMenuItemViewModel pageItem)
        {
            await LoadBooksAsync(pageItem.bookSource, pageItem.pageIndex);
        }
        else if (_category != null)
        {
            await LoadBooksAsync(_category, _category.GetPageIndex());
        }
    }

    private async Task LoadBooksAsync(CategoryEntry category, int pageIndex)
    {
        List<Book> books = new List<Book>();
        // A CategoryEntry without a Category fetches with an empty filter.
        string filter = category.Category == null ? string.Empty : category.Category.Filter;
        try
        {
            Task<List<Book>> fetchTask = _contentService.GetBooksAsync(category.GetProviderId(), filter, category.GetSearchText(), pageIndex);
            // Races the fetch against a delay; nothing here cancels the fetch, it is only
            // abandoned if the delay wins.
            await Task.WhenAny(fetchTask, Task.Delay(TimeSpan.FromSeconds(RequestTimeoutSeconds)));
            if (!fetchTask.IsCompleted)
            {
                NLogger.Error($"{StringDecoder.Decode(21317614)}{RequestTimeoutSeconds}{StringDecoder.Decode(21317553)}", null, StringDecoder.Decode(21317537), 114);
                await CloseDialogAsync();
                return;
            }
            // Awaiting the finished task rethrows any fault from the service into the catch below.
            books = await fetchTask;

            // Retries once, and only for a browse category that came back as an empty, non-null
            // list.
            if (category.Category != null && books != null && books.Count == 0 && Category.IsBrowseResult(category.Category))
            {
                NLogger.Debug(StringDecoder.Decode(21316659), StringDecoder.Decode(21317537), 124);
                Task<List<Book>> retryTask = _contentService.GetBooksAsync(category.GetProviderId(), filter, category.GetSearchText(), pageIndex);
                await Task.WhenAny(retryTask, Task.Delay(TimeSpan.FromSeconds(RequestTimeoutSeconds)));
                if (!retryTask.IsCompleted)
                {
                    NLogger.Error($"{StringDecoder.Decode(21316827)}{RequestTimeoutSeconds}{StringDecoder.Decode(21317553)}", null, StringDecoder.Decode(21317537), 129);
                    await CloseDialogAsync();
                    return;
                }
                books = await retryTask;
            }
        }
        catch (Exception ex)
        {
            // After a failure, books is still the empty list from the start or an earlier empty
            // result, so PopulateBooks shows the no-books message.
            NLogger.Error(StringDecoder.Decode(21316832), ex, StringDecoder.Decode(21317537), 140);
        }

        // A null result skips populating, leaving the list cleared and the dialog open.
        if (books != null)
        {
            PopulateBooks(books);
        }
    }

    private async void PopulateBooks(List<Book> books)
    {
        _listItems.Clear();
        if (books.Count == 0)
        {
            await DialogService.CloseDialog(false);
            DialogService.ShowGenericMessageBox(UiStrings.NoBooksFound());
            _navigationService.NavigateBack(RegionType.Main);
            return;
        }

        // Books go in first and the page entries last, so index 0 selects the first book.
        _listItems.AddRange(books.Select(CreateBookMenuItem));
        UpdateItemCount(books.Count);
        AddPageItems();
        SelectedIndex = 0;
        ViewModelFocus();
    }

    /// <summary>
    /// Asks for a text and lists the provider's books that match it.
    /// </summary>
    public void StartSearch()
    {
        if (_category == null)
        {
            return;
        }
        // The dialog's confirm command passes the entered text to OnSearchEntered.
        DialogService.ShowDialog(typeof(GenericTextEntryItemViewModel), CommonLib.Resources.strings.Search, new NavigationParameters
        {
            { GenericTextEntryItemViewModel.ConfirmParam, new CommonLib.Utils.DelegateCommand(OnSearchEntered) }
        }, System.Windows.SizeToContent.WidthAndHeight, System.Windows.WindowStartupLocation.CenterOwner, false, false);
    }

    private void OnSearchEntered(object text)
    {
        // Blank or non-string input is ignored.
        if (text is string query && !string.IsNullOrWhiteSpace(query))
        {
            // Keeps the old provider and category, passing the query twice along with 1.
            _category = new CategoryEntry(query, _category.ProviderId, _category.Category, 1, query);
            HeaderTitle = query;
            ReloadItemsAsync();
        }
    }

    private AbstractBaseMenuItemViewModel CreateBookMenuItem(Book book) => new App.Bookshelf.BookMenuItem(book, _navigationService);

    /// <summary>
    /// For a category titled "Fiction" with 20 books, the header becomes "Fiction (20)".
    /// </summary>
    private void UpdateItemCount(int count) => HeaderTitle = $"{_category?.Title} ({count})";

    /// <summary>
    /// The entries to the page before (back to the categories from the first) and the page after.
    /// </summary>
    private void AddPageItems()
    {
        if (_category == null)
        {
            return;
        }
        // On page 1 this adds entries for pages 0 and 2; the next entry is added whatever count
        // came back.
        _listItems.Add(new PageMenuItemViewModel(_category, _category.GetPageIndex() - 1));
        _listItems.Add(new PageMenuItemViewModel(_category, _category.GetPageIndex() + 1));
    }
}
