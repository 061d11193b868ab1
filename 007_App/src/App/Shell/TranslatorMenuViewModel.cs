/*
 * Shows a menu of translator names, preselects the preferred translator and hands the chosen name
 * back to a caller. OnNavigatedTo reads the callback command and the TranslatorManager from the
 * navigation parameters, then fills and focuses the list. TriggerSelectedItem later stores the
 * selected title, passes it to that command and closes the dialog. If the parameters were never
 * delivered, the list stays unfilled and no callback runs.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using BrailleReaderLib;
using BrailleTranslationLib;
using CommonLib.Helpers;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.ViewModels;
using CommonLib.Utils;
using FileManagerLib.Services.Interface;
using Zaltaria.NLogger;

namespace App.Shell;

public sealed class TranslatorMenuViewModel : AbstractBaseMenuViewModel
{
    protected readonly IFileManagerDialogService _fileManagerDialogService;
    /// <summary>
    /// Callback supplied through navigation; it receives the chosen translator name as its
    /// parameter.
    /// </summary>
    private DelegateCommand _getTranslatorNameCommand;
    private string _translatorName = string.Empty;
    private string _headerTitle = string.Empty;

    public TranslatorMenuViewModel(INavigationService navigationService, IFileManagerDialogService fileManagerDialogService) : base(navigationService)
    {
        _fileManagerDialogService = fileManagerDialogService;
        // The same resource string is passed to CloseDialog when the menu is dismissed.
        HeaderTitle = StringResources.ResourceString03();
    }

    public string TranslatorName
    {
        get => _translatorName;
        set
        {
            _translatorName = value;
            OnPropertyChanged("TranslatorName");
        }
    }

    public DelegateCommand GetTranslatorNameCommand
    {
        get => _getTranslatorNameCommand;
        set => _getTranslatorNameCommand = value;
    }

    /// <summary>
    /// Declared with new, so code that holds this object as the base type reads the base
    /// HeaderTitle, not this one.
    /// </summary>
    public new string HeaderTitle
    {
        get => _headerTitle;
        set
        {
            _headerTitle = value;
            OnPropertyChanged("HeaderTitle");
        }
    }

    private void HandleTranslatorManager(TranslatorManager translatorManager)
    {
        // Read before the list is built; it is matched against each item's display string.
        var defaultTranslator = KeyBRF.Properties.Settings.GetInstance().PreferredTranslatorId;

        if (translatorManager == null)
        {
            // A TranslatorManager parameter that is present but null falls back to a freshly built
            // manager.
            translatorManager = new TranslatorManager(true);
        }

        SetItems(translatorManager.TranslatorNames.Select(translatorName => new TextMenuItemViewModel(translatorName)));

        // Example: with names "A" and "B" and preferred "B", "B" is selected; with no match, "A"
        // is selected. An empty name list makes First throw.
        SelectedItem = ListItems.FirstOrDefault(x => x.Title.DisplayString.Equals(defaultTranslator)) ?? ListItems.First();

        // Captured now so the deferred focus uses the index of the selection made here.
        var currentIndex = ListItems.IndexOf(SelectedItem);

        // Focus the item on load
        CommonLib.Helpers.DispatcherHelper.Dispatcher.InvokeAsync(() =>
        {
            ViewModelFocus(currentIndex);
        }, DispatcherPriority.Background);
    }

    public override void OnNavigatedTo(NavigationContext navigationContext)
    {
        // A missing parameter dictionary or key leaves the current command unchanged, because the
        // null check falls back to false.
        if (navigationContext.NavigationParameters?.TryGetValue(ResourceStringLoader.GetString(-1811928472), out DelegateCommand? result) ?? false)
        {
            GetTranslatorNameCommand = result;
        }

        if (navigationContext.NavigationParameters?.TryGetValue(ResourceStringLoader.GetString(-1811928504), out TranslatorManager? translatorManager) ?? false)
        {
            HandleTranslatorManager(translatorManager);
        }
    }
    /// <summary>
    /// Does nothing unless the selection is a TextMenuItemViewModel.
    /// </summary>
    public override void TriggerSelectedItem()
    {
        if (_selectedItem is TextMenuItemViewModel submenuItem)
        {
            TranslatorName = submenuItem.Title.DisplayString;

            // The callback runs before the dialog closes and is skipped when none was supplied.
            GetTranslatorNameCommand?.Execute(TranslatorName);

            CloseDialogAsync();
        }
    }

    public async void CloseDialogAsync()
    {
        // The cast throws if the injected service does not also implement IDialogService.
        await ((IDialogService)_fileManagerDialogService).CloseDialog(StringResources.ResourceString03(), false);
    }
}
