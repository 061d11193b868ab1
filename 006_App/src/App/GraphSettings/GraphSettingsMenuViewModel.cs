using CommonLib.Services.Interfaces;

using CommonLib.ViewModels;

using FileManagerLib.Services.Interface;

using KeyMath.ViewModels;

using BrailleSequenceTracker = App.GraphSettings.MenuItemList<CommonLib.ViewModels.AbstractBaseMenuItemViewModel>;

namespace App.GraphSettings;

public sealed class GraphSettingsMenuViewModel : AbstractBaseMenuViewModel
{
    private readonly IFileManagerDialogService _dialogService;
    /// <summary>
    /// The title is read from resources once per instance, not on each access.
    /// </summary>
    private readonly string _headerTitle = MessageResources.GraphSettingsTitle();

    public GraphSettingsMenuViewModel(
        INavigationService navigationService,
        IFileManagerDialogService dialogService,
        GraphPreferences graphPreferences
    ) : base(navigationService)
    {
        _dialogService = dialogService;
        // The array order is the on-screen menu order: four boundaries, the grid toggle, two axis
        // labels, axis step, then polar and degree mode. The editable items get the dialog service
        // and the toggles don't.
        SetItems(
            new BrailleSequenceTracker(new AbstractBaseMenuItemViewModel[] {
                new BoundaryMenuItemViewModel(
                    graphPreferences,
                    dialogService,
                    GraphSettingKey.LeftBoundary),
                new BoundaryMenuItemViewModel(
                    graphPreferences,
                    dialogService,
                    GraphSettingKey.RightBoundary),
                new BoundaryMenuItemViewModel(
                    graphPreferences,
                    dialogService,
                    GraphSettingKey.BottomBoundary),
                new BoundaryMenuItemViewModel(
                    graphPreferences,
                    dialogService,
                    GraphSettingKey.TopBoundary),
                new PreferenceMenuItem(graphPreferences, GraphSettingKey.ShowGridOnGraph),
                new SettingMenuItemViewModel(
                    graphPreferences,
                    dialogService,
                    GraphSettingKey.XAxisLabel),
                new SettingMenuItemViewModel(
                    graphPreferences,
                    dialogService,
                    GraphSettingKey.YAxisLabel),
                new SettingMenuItemViewModel(
                    graphPreferences,
                    dialogService,
                    GraphSettingKey.AxisStep),
                new PreferenceMenuItem(graphPreferences, GraphSettingKey.PolarMode), 
                new PreferenceMenuItem(graphPreferences, GraphSettingKey.DegreeMode)
            })
        );
    }

    public string HeaderTitle => _headerTitle;

    public override void TriggerSelectedItem()
    {
        // With nothing selected, triggering does nothing instead of throwing.
        _selectedItem?.TriggerItem();
    }

    public bool IsSelectedItemCheckable()
    {
        // A null selection yields false, so callers need no separate null check.
        return _selectedItem is CheckableMenuItemViewModel;
    }

    public async void CloseDialogAsync()
    {
        await _dialogService.CloseDialog(false);
    }
}
