using CommonLib.Constants;
using Zaltaria.NLogger;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;

namespace CommonLib.Utils
{
    /// <summary>
    /// This class exposes method related to Context Menu
    /// </summary>
    public static class ContextMenuUtil
    {
        public static readonly string DeviceModelPrefix;

        /// <summary>
        /// This is read once per process, so later registry changes are not seen. An absent or
        /// empty value falls back to "Victor".
        /// </summary>
        static ContextMenuUtil()
        {
            var productChassisModel = RegistryKeyUtil.GetLocalMachineRegistryValue(
                WindowsRegistryConstants.ClevoRegistryPath,
                WindowsRegistryConstants.ClevoRegistryPositionValue,
                RegistryView.Registry64);

            DeviceModelPrefix = string.IsNullOrEmpty(productChassisModel) ? "Victor" : productChassisModel;
        }

        /// <summary>
        /// Create a MenuItem to be used in a context menu
        /// </summary>
        /// <param name="header">The name of the context menu item</param>
        /// <param name="inputGestureText">Shortcut to invoke the context menu item</param>
        /// <param name="command">The command tied to the context menu item</param>
        /// <returns>Context Menu Item</returns>
        public static MenuItem CreateContextMenuItem(string header, string inputGestureText,
            DelegateCommand command, bool isCheckable = false, bool isChecked = false)
        {
            var contextMenuItem = new MenuItem
            {
                Header = header,
                InputGestureText = inputGestureText,
                Command = command,
                IsCheckable = isCheckable,
                IsChecked = isChecked
            };
            return contextMenuItem;
        }

        /// <summary>
        /// Create a nested MenuItem and its subitems to be used in a context menu
        /// </summary>
        /// <param name="header">The name of the context menu item</param>
        /// <param name="inputGestureText">Shortcut to invoke the context menu item</param>
        /// <param name="command">The command tied to the context menu item</param>
        /// <param name="subItems">Sub items added to the context menu item</param>
        /// <returns>Context Menu Item</returns>
        public static MenuItem CreateNestedContextMenuItem(string header, string inputGestureText, 
            DelegateCommand command, IEnumerable<object> subItems)
        {
            var contextMenuItem = CreateContextMenuItem(header, inputGestureText, command);
            foreach (var item in subItems)
            {
                var subItem = item;
                contextMenuItem.Items.Add(subItem);

                // Only MenuItem children get an automation name. It joins the header and the
                // shortcut so screen readers announce both, for example "Open, Space+O / Ctrl+O".
                // Other items, such as separators, are added unchanged, and the parent gets no
                // name here.
                if (item is MenuItem menuItem)
                    AutomationProperties.SetName(menuItem, $"{menuItem.Header}, {menuItem.InputGestureText}");
            }

            return contextMenuItem;
        }

        /// <summary>
        /// Find a ContextMenu by name
        /// </summary>
        /// <param name="contextMenu">ContextMenu to open</param>
        /// <param name="itemName">Name of the menu item is in the ContextMenu</param>
        public static void OpenContextMenuOnItem(ContextMenu contextMenu, string itemName)
        {
            if (contextMenu != null)
            {
                // The menu is opened first so its item containers exist, because
                // ContainerFromIndex returns null for containers not yet generated.
                contextMenu.IsOpen = true;
                var item = GetContextMenuItemByName(contextMenu, itemName);
                // An unknown name gives -1, so focus falls back to the first item.
                var index = contextMenu.Items.IndexOf(item);
                if (contextMenu.ItemContainerGenerator.ContainerFromIndex(index == -1 ? 0 : index) is MenuItem firstItem)
                    firstItem.Focus();
            }
        }

        /// <summary>
        /// Find a Sub MenuItem by name from the list of Sub MenuItem
        /// </summary>
        /// <param name="contextMenu">ContextMenu to open</param>
        /// <param name="item">MenuItem to open subitem on</param>
        /// <param name="subItemName">Name of the menu item</param>
        public static void OpenContextMenuOnSubItem(ContextMenu contextMenu, MenuItem item, string subItemName)
        {
            if (item != null)
            {
                // The menu and submenu are opened before the lookup. If the subitem is missing,
                // both are closed again.
                contextMenu.IsOpen = true;
                item.IsSubmenuOpen = true;
                var subItem = GetContextSubMenuItemByName(item, subItemName);
                if (subItem == null)
                {
                    NLogger.Warn($"Context Sub Item: {subItemName} is not enabled for {item.Header}");
                    item.IsSubmenuOpen = false;
                    contextMenu.IsOpen = false;
                }
                else
                {
                    var firstSubItemIndex = item.Items.IndexOf(subItem);
                    if (item.ItemContainerGenerator.ContainerFromIndex(firstSubItemIndex == -1 ? 0 : firstSubItemIndex) is MenuItem firstItem)
                        firstItem.Focus();
                }
            }
        }

        /// <summary>
        /// Find a MenuItem by name from the list of MenuItems
        /// </summary>
        /// <param name="headerName">Name of the menu item</param>
        /// <returns>The MenuItem</returns>
        public static MenuItem GetContextMenuItemByName(ContextMenu contextMenu, string headerName)
        {
            // Only MenuItem entries whose Header equals the string match. This returns null when
            // none match or when the menu is null.
            return contextMenu?.Items.OfType<MenuItem>().FirstOrDefault(x => x.Header.Equals(headerName));
        }

        /// <summary>
        /// Find a Sub MenuItem by name from the list of Sub MenuItem
        /// </summary>
        /// <param name="headerName">Name of the Sub MenuItem</param>
        /// <returns>The Sub MenuItem</returns>
        public static MenuItem GetContextSubMenuItemByName(MenuItem subMenu, string headerName)
        {
            // The same matching rule as GetContextMenuItemByName, applied to the items of subMenu.
            return subMenu?.Items.OfType<MenuItem>().FirstOrDefault(x => x.Header.Equals(headerName));
        }

        /// <summary>
        /// Format qwerty keyboard shortcut and braille keyboard shortcut
        /// </summary>
        /// <param name="qwerty">Qwerty shortcut</param>
        /// <param name="braille">Braille shortcut</param>
        /// <returns>Formatted shortcut</returns>
        public static string FormatInputGestureText(string qwerty, string braille)
        {
            // "D721" devices show only the QWERTY text; otherwise braille comes first. For
            // example, ("Ctrl+O", "") gives "Ctrl+O", ("", "Space+O") gives "Space+O", and
            // ("Ctrl+O", "Space+O") gives "Space+O / Ctrl+O". If both are blank, the QWERTY text
            // is returned.
            return DeviceModelPrefix.Equals("D721") || qwerty.Equals(braille) || string.IsNullOrWhiteSpace(braille) ? qwerty :
                string.IsNullOrWhiteSpace(qwerty) ? braille : $"{braille} / {qwerty}";
        }
    }
}
