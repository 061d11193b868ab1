/*
 * A menu entry that opens a modal dialog for the book's locations, passing it the list under a
 * resource key. Its title shows the number of locations, set once when the entry is built and
 * again each time the dialog returns, so changes to the list while the dialog is open are counted.
 */
using System.Collections.Generic;
using System.Windows;
using App.Bookshelf;
using CommonLib.Models;
using CommonLib.ViewModels;
using FileManagerLib.Services.Interface;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;

/// <summary>
/// Menu entry that opens the dialog for managing locations
/// </summary>
public sealed partial class ManageLocationsMenuItem : AbstractBaseMenuItemViewModel
{
    private readonly IFileManagerDialogService _dialog;
    private readonly List<Location> _locations;

    public ManageLocationsMenuItem(IFileManagerDialogService dialog, List<Location> locations)
    {
        _dialog = dialog;
        _locations = locations;
        UpdateTitle();
    }

    public override void TriggerItem()
    {
        _dialog.ShowDialog(
            typeof(FormatSelectionViewModel),
            UiStrings.ManageLocationsTitle(),
            new NavigationParameters { { StringResources.Get(21320337), _locations } },
            SizeToContent.Manual,
            WindowStartupLocation.CenterOwner,
            false,
            false);
        // Recounted after ShowDialog returns, so the title follows any change made to the list.
        UpdateTitle();
    }

    /// <summary>
    /// The title counts the book's locations.
    /// </summary>
    private void UpdateTitle()
    {
        // With three locations this reads as the title followed by " (3)".
        Title = new ReadableString($"{UiStrings.ManageLocationsTitle()} ({_locations.Count})");
    }
}
