/*
 * Adds fluent ContextMenuBuilder extensions, each of which appends one preset menu entry to the
 * builder. An entry gets a localized header, optionally a QWERTY and a braille key gesture, and
 * the caller's action. The entry is then closed with BuildItem and the builder is returned so
 * calls can be chained. Most headers come from the library's Strings resource, while copy, cut and
 * paste use the shared CommonLib strings. The sort entry instead opens a submenu of sort
 * categories and orders, whose check marks are read from a caller-supplied predicate.
 */
using CommonLib.Builders.ContextMenu;
using CommonLib.Resources;
using FileManagerLib.Models;
using FileManagerLib.Models.Enums;
using FileManagerLib.Resources.Shortcuts;
using FileManagerLib.Resources.Strings;

namespace FileManagerLib.Extensions;

internal static class ContextMenuBuilderExtensions
{
    /// <summary>
    /// Every entry follows the same order: AddItem opens an entry, the With calls configure it, and
    /// BuildItem closes it and returns a builder so the next Add call can follow. Omitting
    /// BuildItem would leave the entry open for the next call.
    /// </summary>
    public static ContextMenuBuilder AddNewFolderItem(this ContextMenuBuilder builder, Action command) =>
        builder
            .AddItem()
            .WithHeader(Strings.NewFolder)
            .WithGesture(QwertyShortcuts.NewFolderShortcut, BrailleShortcuts.NewFolderShortcut)
            .WithCommand(command)
            .BuildItem();

    /// <summary>
    /// The header text is taken from CommonLib.Resources.strings rather than this library's Strings
    /// class, and the cut and paste entries below do the same.
    /// </summary>
    public static ContextMenuBuilder AddCopyItem(this ContextMenuBuilder builder, Action command) =>
         builder
             .AddItem()
             .WithHeader(strings.Copy)
             .WithGesture(QwertyShortcuts.CopyShortcut, BrailleShortcuts.CopyShortcut)
             .WithCommand(command)
             .BuildItem();

    public static ContextMenuBuilder AddCutItem(this ContextMenuBuilder builder, Action command) =>
         builder
             .AddItem()
             .WithHeader(strings.Cut)
             .WithGesture(QwertyShortcuts.CutShortcut, BrailleShortcuts.CutShortcut)
             .WithCommand(command)
             .BuildItem();

    public static ContextMenuBuilder AddPasteItem(this ContextMenuBuilder builder, Action command) =>
        builder
            .AddItem()
            .WithHeader(strings.Paste)
            .WithGesture(QwertyShortcuts.PasteShortcut, BrailleShortcuts.PasteShortcut)
            .WithCommand(command)
            .BuildItem();

    /// <summary>
    /// Delete, rename, search and the entries after them take their headers from the library's own
    /// Strings resource.
    /// </summary>
    public static ContextMenuBuilder AddDeleteItem(this ContextMenuBuilder builder, Action command) =>
        builder
            .AddItem()
            .WithHeader(Strings.Delete)
            .WithGesture(QwertyShortcuts.DeleteShortcut, BrailleShortcuts.DeleteShortcut)
            .WithCommand(command)
            .BuildItem();

    public static ContextMenuBuilder AddRenameItem(this ContextMenuBuilder builder, Action command) =>
        builder
            .AddItem()
            .WithHeader(Strings.Rename)
            .WithGesture(QwertyShortcuts.RenameShortcut, BrailleShortcuts.RenameShortcut)
            .WithCommand(command)
            .BuildItem();

    public static ContextMenuBuilder AddSearchItem(this ContextMenuBuilder builder, Action command) =>
        builder
            .AddItem()
            .WithHeader(Strings.Search)
            .WithGesture(QwertyShortcuts.SearchShortcut, BrailleShortcuts.SearchShortcut)
            .WithCommand(command)
            .BuildItem();

    public static ContextMenuBuilder AddClearSearchItem(this ContextMenuBuilder builder, Action command) =>
        builder
            .AddItem()
            .WithHeader(Strings.ClearSearch)
            .WithGesture(QwertyShortcuts.ClearSearchShortcut, QwertyShortcuts.ClearSearchShortcut)
            .WithCommand(command)
            .BuildItem();

    public static ContextMenuBuilder AddPropertiesItem(this ContextMenuBuilder builder, Action command) =>
        builder
            .AddItem()
            .WithHeader(Strings.Properties)
            .WithGesture(QwertyShortcuts.PropertiesShorcut, QwertyShortcuts.PropertiesShorcut)
            .WithCommand(command)
            .BuildItem();

    public static ContextMenuBuilder AddDriveSelectionItem(this ContextMenuBuilder builder, Action command) =>
        builder
            .AddItem()
            .WithHeader(Strings.DriveSelection)
            .WithGesture(QwertyShortcuts.DriveSelectionShortcut, BrailleShortcuts.DriveSelectionShortcut)
            .WithCommand(command)
            .BuildItem();

    public static ContextMenuBuilder AddWhereAmIItem(this ContextMenuBuilder builder, Action command) =>
        builder
            .AddItem()
            .WithHeader(Strings.WhereAmI)
            .WithGesture(QwertyShortcuts.WhereAmIShortcut, BrailleShortcuts.WhereAmIShortcut)
            .WithCommand(command)
            .BuildItem();

    public static ContextMenuBuilder AddGoBackALevelItem(this ContextMenuBuilder builder, Action command) =>
        builder
            .AddItem()
            .WithHeader(Strings.GoBackALevel)
            .WithGesture(QwertyShortcuts.GoBack, QwertyShortcuts.GoBack)
            .WithCommand(command)
            .BuildItem();

    /// <summary>
    /// From here down to Eject, entries get no WithGesture call, so each shows a header and runs
    /// its command but has no shortcut attached.
    /// </summary>
    public static ContextMenuBuilder AddApplicationSettingsItem(this ContextMenuBuilder builder, Action command) =>
        builder
            .AddItem()
            .WithHeader(Strings.ApplicationSettings)
            .WithCommand(command)
            .BuildItem();

    /// <summary>
    /// Each of these entries only wires a header to a command. Whether the action applies in the
    /// current state, such as an already empty bin, is left to the supplied Action or to the code
    /// that decides to add the item.
    /// </summary>
    public static ContextMenuBuilder AddEmptyRecycleBinItem(this ContextMenuBuilder builder, Action command) =>
        builder
            .AddItem()
            .WithHeader(Strings.EmptyRecycleBin)
            .WithCommand(command)
            .BuildItem();

    public static ContextMenuBuilder AddRestoreItem(this ContextMenuBuilder builder, Action command) =>
        builder
            .AddItem()
            .WithHeader(Strings.Restore)
            .WithCommand(command)
            .BuildItem();

    public static ContextMenuBuilder AddOpenWithItem(this ContextMenuBuilder builder, Action command) =>
        builder
            .AddItem()
            .WithHeader(Strings.OpenWith)
            .WithCommand(command)
            .BuildItem();

    /// <summary>
    /// Format and Eject attach only the header and command, and this builder adds no confirmation
    /// step. Any prompt before formatting or ejecting must therefore come from the supplied action.
    /// </summary>
    public static ContextMenuBuilder AddFormatDriveItem(this ContextMenuBuilder builder, Action command) =>
        builder
            .AddItem()
            .WithHeader(Strings.Format)
            .WithCommand(command)
            .BuildItem();

    public static ContextMenuBuilder AddEjectDriveItem(this ContextMenuBuilder builder, Action command) =>
        builder
            .AddItem()
            .WithHeader(Strings.Eject)
            .WithCommand(command)
            .BuildItem();

    /// <summary>
    /// Builds a Sort entry whose submenu lists name, date modified and extension type, then a
    /// separator, then ascending and descending. Each SortMenuItem receives its header, its enum
    /// value and the shared command. isChecked is called once per item while the menu is built, so
    /// this code sets the check marks from the state at build time and does not recompute them. The
    /// command takes two objects and isChecked takes one, which lets a single pair of callbacks
    /// serve both SortCategory and SortOrder values.
    /// </summary>
    public static ContextMenuBuilder AddSortingMenuItem(this ContextMenuBuilder builder, 
        Action<object?, object?> command, Func<object?, bool> isChecked) => builder
            .AddItem()
            .WithHeader(Strings.Sort)
            .WithGesture(QwertyShortcuts.SortShortcut, BrailleShortcuts.SortShortcut)
            .BeginSubMenu()
                .AddItem(
                    new SortMenuItem(Strings.SortByName, SortCategory.Name, command)
                    { IsChecked = isChecked(SortCategory.Name) }
                )
                .AddItem(
                    new SortMenuItem(Strings.SortByDate, SortCategory.DateModified, command)
                    { IsChecked = isChecked(SortCategory.DateModified) }
                )
                .AddItem(
                    new SortMenuItem(Strings.SortByType, SortCategory.ExtensionType, command)
                    { IsChecked = isChecked(SortCategory.ExtensionType) }
                )
                .AddSeparator()
                .AddItem(
                    new SortMenuItem(Strings.SortAscending, SortOrder.Ascending, command)
                    { IsChecked = isChecked(SortOrder.Ascending) }
                )
                .AddItem(
                    new SortMenuItem(Strings.SortDescending, SortOrder.Descending, command)
                    { IsChecked = isChecked(SortOrder.Descending) })
            .BuildSubMenu()
            .BuildItem();
}
