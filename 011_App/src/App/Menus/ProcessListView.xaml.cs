/*
 * Shows a list of voice items and handles the keyboard and mouse for it: Enter and double-click
 * install the selected voice, Ctrl stops sample playback, and Escape goes back in the dialog
 * region. A context menu with install and play-sample entries is built each time the list loads
 * and detached when it unloads. Opening that menu also stops any playing sample. Every action goes
 * through the VoiceListMenuViewModel taken from DataContext, so each does nothing while the
 * DataContext is another type or null.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using CommonLib.Models.Navigations.Regions;
using CommonLib.Utils;
using CommonLib.Views;

namespace App.Menus;

/// <summary>
/// A menu list view with a context menu for installing and previewing items.
/// </summary>
public sealed class ProcessListView : BaseMenuListView
{
    private BaseContextMenu? _contextMenu;

    /// <inheritdoc />
    public ProcessListView()
    {
    }

    /// <summary>
    /// Gets the view model.
    /// </summary>
    public VoiceListMenuViewModel? ViewModel => DataContext as VoiceListMenuViewModel;

    /// <inheritdoc />
    protected override void OnListViewLoaded(object sender, RoutedEventArgs e)
    {
        // A new menu is made on each load, so the unload handler must unhook Opened to avoid
        // keeping handlers on discarded menus.
        _contextMenu = new BaseContextMenu();
        _contextMenu.Opened += OnContextMenuOpened;

        // Built before the base handler runs; if the view model or list is not yet available, the
        // menu stays empty and is not attached.
        BuildContextMenu();

        base.OnListViewLoaded(sender, e);
    }

    /// <inheritdoc />
    protected override void OnListViewUnloaded(object sender, RoutedEventArgs e)
    {
        if (_contextMenu is not null)
        {
            _contextMenu.Opened -= OnContextMenuOpened;

            _contextMenu.Items.Clear();

            _contextMenu = null;
        }

        base.OnListViewUnloaded(sender, e);
    }

    private void OnContextMenuOpened(object sender, RoutedEventArgs e)
    {
        // Called without awaiting, so the menu opens without waiting for playback to stop.
        ViewModel?.StopSampleAsync();
    }

    /// <inheritdoc />
    protected override void OnKeyDown(KeyEventArgs e)
    {
        // Auto-repeated key presses skip the shortcuts, so holding Enter installs only once.
        if (e.IsRepeat)
        {
            base.OnKeyDown(e);
            return;
        }

        switch (e.Key)
        {
            case Key.Enter:
                e.Handled = true;
                ViewModel?.InstallSelectedVoice();
                break;
            // Not marked handled, so the base handler still sees Ctrl.
            case Key.LeftCtrl:
            case Key.RightCtrl:
                ViewModel?.StopSampleAsync();
                break;
            case Key.Escape:
                e.Handled = true;
                ViewModel?.GoBack(RegionType.Dialog);
                break;
        }

        base.OnKeyDown(e);
    }

    /// <inheritdoc />
    protected override void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
        ViewModel?.InstallSelectedVoice();
        e.Handled = true;
    }

    private void BuildContextMenu()
    {
        if (ViewModel is null || ListViewItems is null)
        {
            return;
        }

        var menuItems = new List<MenuItem>
        {
            ContextMenuUtil.CreateContextMenuItem(ResourceStrings.GetText046(), string.Empty, new DelegateCommand(ViewModel.InstallSelectedVoice)),
            ContextMenuUtil.CreateContextMenuItem(ResourceStrings.GetText082(), string.Empty, new DelegateCommand(ViewModel.PlaySampleAsync))
        };

        foreach (var menuItem in menuItems)
        {
            _contextMenu?.Items.Add(menuItem);
            // Sets the automation name from the header, a resource separator string and the
            // gesture text, so assistive tools can name the entry.
            AutomationProperties.SetName(menuItem, $"{menuItem.Header}{StringResources.GetString(-611990239)}{menuItem.InputGestureText}");
        }

        ListViewItems.ContextMenu = _contextMenu;
    }
}
