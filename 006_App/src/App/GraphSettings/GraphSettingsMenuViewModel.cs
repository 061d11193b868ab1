/*
 * Builds a graph-settings menu from ten items that all share one preferences object and, where
 * editing needs a dialog, one dialog service. The items cover four boundary editors, axis labels,
 * the axis step, and toggles for the grid, polar mode and degree mode. After construction, callers
 * act on whichever item is selected: they trigger it, test whether it is checkable, or close the
 * shared dialog.
 */
using CommonLib.Services.Interfaces;

using CommonLib.ViewModels;

using FileManagerLib.Services.Interface;


using MenuItemList = System.Collections.Generic.List<CommonLib.ViewModels.AbstractBaseMenuItemViewModel>;

namespace App.GraphSettings;

public sealed class GraphSettingsMenuViewModel : AbstractBaseMenuViewModel
{
    private readonly IFileManagerDialogService _dialogService;
    /// <summary>
    /// The title is read once, when the view model is created, and HeaderTitle returns that same
    /// string from then on.
    /// </summary>
    private readonly string _headerTitle = MessageResources.GetGraphSettingsTitle();

    public GraphSettingsMenuViewModel(
        INavigationService navigationService,
        IFileManagerDialogService dialogService,
        IMapInteractionManager graphPreferences
    ) : base(navigationService)
    {
        _dialogService = dialogService;
        // The list order is the order of the menu: the left, right, bottom and top boundaries come
        // first and degree mode comes last.
        SetItems(
            new MenuItemList(new AbstractBaseMenuItemViewModel[] {
                new BoundaryValueEditor(
                    graphPreferences,
                    dialogService,
                    GraphOption.LeftBoundary),
                new BoundaryValueEditor(
                    graphPreferences,
                    dialogService,
                    GraphOption.RightBoundary),
                new BoundaryValueEditor(
                    graphPreferences,
                    dialogService,
                    GraphOption.BottomBoundary),
                new BoundaryValueEditor(
                    graphPreferences,
                    dialogService,
                    GraphOption.TopBoundary),
                new PreferenceMenuItem(graphPreferences, GraphOption.ShowGridOnGraph),
                new SettingMenuItemViewModel(
                    graphPreferences,
                    dialogService,
                    GraphOption.XAxisLabel),
                new SettingMenuItemViewModel(
                    graphPreferences,
                    dialogService,
                    GraphOption.YAxisLabel),
                new SettingMenuItemViewModel(
                    graphPreferences,
                    dialogService,
                    GraphOption.AxisStep),
                new PreferenceMenuItem(graphPreferences, GraphOption.PolarMode), 
                new PreferenceMenuItem(graphPreferences, GraphOption.DegreeMode)
            })
        );
    }

    public string HeaderTitle => _headerTitle;

    public override void TriggerSelectedItem()
    {
        // With no selected item the null-conditional call does nothing.
        _selectedItem?.TriggerItem();
    }

    public bool IsSelectedItemCheckable()
    {
        // This is a type test, so subclasses of the checkable item type also return true.
        return _selectedItem is CheckableMenuItemViewModel;
    }

    public async void CloseDialogAsync()
    {
        // The service is the one passed to the editing items.
        await _dialogService.CloseDialog(false);
    }
}
