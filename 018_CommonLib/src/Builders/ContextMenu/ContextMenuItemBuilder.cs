using System.Runtime.CompilerServices;
using System;
using System.Collections.Generic;
using System.Windows.Automation;
using System.Windows.Controls;
using CommonLib.Utils;

namespace CommonLib.Builders.ContextMenu;

/// <summary>
/// Helper builder class used to  create the MenuItem control to be added to a ContextMenu object by ContextMenuBuilder
/// </summary>
public class ContextMenuItemBuilder
{
    private readonly ContextMenuBuilder _contextMenuBuilder;
    private string _header;
    private bool _isCheckable;
    private bool _isChecked;
    private string _inputGestureText;
    private DelegateCommand _clickCommand;
    private List<Control> _submenuControls;

    /// <summary>
    /// Create a ContextMenu item to be visualized
    /// </summary>
    /// <param name="menuBuilder"></param>
    public ContextMenuItemBuilder(ContextMenuBuilder menuBuilder)
    {
        _contextMenuBuilder = menuBuilder;
        _header = string.Empty;
        _isCheckable = false;
        _isChecked = false;
        _inputGestureText = string.Empty;
        _submenuControls = new List<Control>();
    }

    /// <summary>
    /// Add an action to the menu item.
    /// </summary>
    /// <param name="command">action to execute</param>
    /// <returns>a ContextMenuItemBuilder</returns>
    public ContextMenuItemBuilder WithCommand(Action command)
    {
        // A null action leaves the item without a command.
        _clickCommand = (command != null) ? new DelegateCommand(command) : null;
        return this;
    }

    /// <summary>
    /// sets the key gestures for QWERTY and Braille commands
    /// </summary>
    /// <param name="qwerty">qwerty keyboard notation</param>
    /// <param name="braille">braille keybaord notation (S: Space, 1-3-5 Dot, 6S: Six-Space chord, etc..)</param>
    /// <returns>a ContextMenuItemBuilder</returns>
    public ContextMenuItemBuilder WithGesture(string qwerty, string braille)
    {
        _inputGestureText = ContextMenuUtil.FormatInputGestureText(qwerty, braille);
        return this;
    }

    /// <summary>
    /// sets the header of the menu item
    /// </summary>
    /// <param name="header">header content</param>
    /// <returns>a ContextMenuItemBuilder</returns>
    public ContextMenuItemBuilder WithHeader(string header)
    {
        this._header = header;
        return this;
    }

    /// <summary>
    /// sets the menu item checkable
    /// </summary>
    /// <param name="checkable">true if checkable</param>
    /// <returns>a ContextMenuItemBuilder</returns>
    public ContextMenuItemBuilder WithCheckable(bool checkable)
    {
        this._isCheckable = checkable;
        return this;
    }

    /// <summary>
    /// sets the IsChecked property of the menu item (to be used when the item is checkable)
    /// </summary>
    /// <param name="isChecked">true if checked</param>
    /// <returns>a ContextMenuItemBuilder</returns>
    public ContextMenuItemBuilder WithChecked(bool isChecked)
    {
        this._isChecked = isChecked;
        return this;
    }

    /// <summary>
    /// Begins a submenu by setting ContextMenuBuilder object
    /// </summary>
    /// <returns>a ContextMenuBuilder object</returns>
    public ContextMenuBuilder BeginSubMenu()
    {
        // BuildSubMenu on the returned builder comes back here; BuildItem must still be called to
        // add this item with its submenu.
        return new ContextMenuBuilder(this);
    }

    /// <summary>
    /// Build the Menuitem and return the control that can be added to the contextMenu. 
    /// </summary>
    /// <returns></returns>
    public ContextMenuBuilder BuildItem()
    {
        // Settings are read now, so With calls made after BuildItem do not change the created
        // item.
        var menuItem = new MenuItem
        {
            Header = _header,
            IsCheckable = _isCheckable,
            IsChecked = _isChecked,
            InputGestureText = _inputGestureText,
            Command = _clickCommand
        };

        // A submenu is included only if BuildSubMenu ran before this call.
        _submenuControls.ForEach(x => menuItem.Items.Add(x));

        // Header and gesture text are joined with a hyphen: header "Save" and gesture text
        // "Ctrl+S" give "Save-Ctrl+S". With no gesture text the name ends in a hyphen.
        AutomationProperties.SetName(menuItem, $"{menuItem.Header}-{menuItem.InputGestureText}");

        // Added to the builder that created this item, which is returned so chaining continues
        // there.
        _contextMenuBuilder.AddItemToContextMenu(menuItem);
        return _contextMenuBuilder;
    }
    
    // Internal method to Set the submenus of the contextmenu
    internal void SetSubmenuContextMenu(List<Control> submenuItems)
    {
        // Keeps the given list itself rather than copying it.
        _submenuControls = submenuItems;
    }
}
