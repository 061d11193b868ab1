using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace CommonLib.Builders.ContextMenu;

/// <summary>
/// Fluent Builder class for constructing ContextMenu instances. Use this class when you need to visualize your menus with contextMenus using items created by dotBuilders.
/// ContextMenus are menus that are displayed in context of the menu builder object (e.g. a button). 
/// </summary>
public class ContextMenuBuilder
{
    /// <summary>
    /// These two are set together: a root builder has no owner, and a submenu builder always has
    /// one.
    /// </summary>
    private readonly bool _isSubmenu;
    private readonly ContextMenuItemBuilder? _ownerMenuBuilder;
    private readonly List<Control> _items = new();

    /// <summary>
    /// root ContextMenuBuilder constructor
    /// </summary>
    public ContextMenuBuilder()
    {
        _isSubmenu = false; // Initialize as a root builder
    }

    /// <summary>
    /// for submenus built using another ContextMenuBuilder
    /// </summary>
    /// <param name="ownerMenuBuilder"></param>
    internal ContextMenuBuilder(ContextMenuItemBuilder ownerMenuBuilder)
    {
        _ownerMenuBuilder = ownerMenuBuilder;
        _isSubmenu = true;
    }
    
    /// <summary>
    /// adding a new MenuItem to List of items.
    /// </summary>
    /// <returns> A ContextMenuItemBuilder object</returns>
    public ContextMenuItemBuilder AddItem()
    {
        // The item is not added yet; it joins this builder's list only when BuildItem is called on
        // the returned builder.
        return new ContextMenuItemBuilder(this);
    }

    /// <summary>
    /// Add a custom item to the context menu, only used in submenus.
    /// </summary>
    /// <param name="item">custom item to be added to the ContextMenu</param>
    /// <returns>the current contextmenu builder</returns>
    public ContextMenuBuilder AddItem(Control item)
    {
        _items.Add(item);
        return this;
    }

    /// <summary>
    /// Add a menu separator to the context menu.
    /// </summary>
    /// <returns>the current contextmenu builder</returns>
    public ContextMenuBuilder AddSeparator()
    {
        _items.Add(new Separator());
        return this;
    }

    /// <summary>
    /// returns the ContextMenuItemBuilder object when used in a submenu.
    /// </summary>
    /// <returns>the ContextMenuItemBuilder object or an exception if it has not been created from one.</returns>
    /// <exception cref="InvalidOperationException">BuildSubMenu cannot be called on the root ContextMenu builder</exception>
    public ContextMenuItemBuilder BuildSubMenu()
    {
        // Only a builder made by BeginSubMenu has an owner to return to.
        if (!_isSubmenu || _ownerMenuBuilder == null)
        {
            throw new InvalidOperationException($"BuildSubMenu cannot be called on the root ContextMenu builder");
        }

        // The owner gets this list itself, not a copy, and reads it when its BuildItem runs.
        _ownerMenuBuilder.SetSubmenuContextMenu(_items);
        return _ownerMenuBuilder;
    }

    /// <summary>
    /// build the root ContextMenu builder.
    /// </summary>
    /// <returns>A list of Controls to be displayed by the ContextMenu</returns>
    /// <exception cref="InvalidOperationException"></exception>
    public List<Control> Build()
    {
        if (_isSubmenu)
        {
            throw new InvalidOperationException($"Build cannot be called on a submenu ContextMenu builder");
        }
        // Returns a copy, so items added to this builder afterwards do not change the returned
        // list.
        var itemsList = _items.ToList();
        return itemsList;
    }

    // Internal method to add controls to the contextmenu
    internal void AddItemToContextMenu(Control control)
    {
        _items.Add(control);
    }
}
