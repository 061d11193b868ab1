/*
 * Extends a WPF context menu with keyboard type-ahead. Typed characters build a prefix, and focus
 * moves to the next item whose header starts with that prefix, within whichever submenu the arrow,
 * Enter and Escape keys have opened. Home and End jump to the first and last item of that same
 * level. A one-second debounce cuts the prefix back to its first character. On opening, the first
 * item gets focus, and its accessible name carries a context-menu label until focus leaves it.
 */
using CommonLib.Constants;
using CommonLib.Helpers;
using Zaltaria.NLogger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Media;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace CommonLib.Views
{
	public class BaseContextMenu : ContextMenu
	{
		/// <summary>
		/// Submenu level that type-ahead and Home/End act on; null means the top level of this
		/// menu.
		/// </summary>
		private MenuItem _currentSubmenu;
		private CancellationTokenSource _debounceCts;
		/// <summary>
		/// Typed prefix; _keyNeedsReset marks that the next different character starts a new prefix
		/// instead of extending it.
		/// </summary>
		private string _key = string.Empty;
		private bool _keyNeedsReset = true;

		public BaseContextMenu()
		{
			_debounceCts = new CancellationTokenSource();
			PreviewTextInput += OnPreviewTextInput;
			PreviewKeyDown += OnPreviewKeyDown;
			KeyDown += OnKeyDown;
			Opened += OnContextMenuOpened;
			Closed += OnContextMenuClosed;
		}

		private void OnContextMenuOpened(object sender, RoutedEventArgs e)
		{
			if (Items.IsEmpty || Items[0] is not MenuItem firstMenuItem)
			{
				return;
			}

			try
			{
				this.Placement = PlacementMode.MousePoint;
				this.HorizontalOffset = 0;
				this.VerticalOffset = 0;
			}
			catch
			{
				NLogger.Debug("Content menu", "Unable to set 'center' as position");
			}

			// The prefixed name lets a screen reader announce that a context menu opened;
			// OnFirstMenuItemLostFocus restores the plain name and unhooks itself once focus
			// leaves.
			AutomationProperties.SetName(firstMenuItem, $"{CommonLib.Resources.strings.ContextMenu}: {firstMenuItem.Header}: {firstMenuItem.InputGestureText}");
			firstMenuItem.Focus();
			firstMenuItem.LostFocus += OnFirstMenuItemLostFocus;
		}

		private void OnFirstMenuItemLostFocus(object sender, RoutedEventArgs e)
		{
			if (Items.IsEmpty || Items[0] is not MenuItem firstMenuItem)
			{
				return;
			}

			AutomationProperties.SetName(firstMenuItem, $"{firstMenuItem.Header}: {firstMenuItem.InputGestureText}");
			firstMenuItem.LostFocus -= OnFirstMenuItemLostFocus;
		}

		private void OnContextMenuClosed(object sender, RoutedEventArgs e) => _currentSubmenu = null;

		private void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			if (Keyboard.Modifiers == ModifierKeys.Control)
			{
				return;
			}

			var character = e.Text;
			if (!RegexConstants.LettersNumbersAndSpecialCharacters.IsMatch(character))
			{
				return;
			}

			// Repeating a one-character prefix cycles through the items with that letter, e.g.
			// pressing S twice moves from Save to Settings, instead of searching for "ss".
			if (_key.Equals(character, StringComparison.OrdinalIgnoreCase))
			{
				_keyNeedsReset = false;
				HandleKey();
			}
			else if (_keyNeedsReset)
			{
				_key = character;
				_keyNeedsReset = false;
				HandleKey();
			}
			else
			{
				_key += character;
				HandleKey();
			}

			// Each accepted character restarts the one-second timer, so ResetKey only runs after a
			// pause in typing.
			TimingHelper.Debounce(ResetKey, ref _debounceCts, 1000);
		}

		private void OnPreviewKeyDown(object sender, KeyEventArgs e)
		{
			var focusedElement = Keyboard.FocusedElement;

			switch (e.Key)
			{
				case Key.Up or Key.Down:
					_keyNeedsReset = true;
					_key = string.Empty;
					break;
				case Key.Enter or Key.Right:
					// Only an item with children opens a submenu, so only then does the type-ahead
					// level change.
					if (focusedElement is MenuItem focusedElementMenuItem && focusedElementMenuItem.HasItems)
					{
						_currentSubmenu = focusedElementMenuItem;
					}

					break;
				case Key.Escape or Key.Left:
					// A top-level item's parent is this menu, not a MenuItem, so backing out of a
					// first-level submenu yields null and returns to the top level.
					_currentSubmenu = _currentSubmenu?.Parent as MenuItem;
					break;
			}
		}

		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			if (Items.IsEmpty)
			{
				return;
			}

			switch (e.Key)
			{
				case Key.Home:
				{
					// Home acts only with no modifier or with Ctrl alone; both behave the same.
					if (Keyboard.Modifiers != ModifierKeys.None && Keyboard.Modifiers != ModifierKeys.Control)
					{
						break;
					}

					var itemList = CurrentItems;
					if (!itemList.IsEmpty && itemList[0] is MenuItem firstMenuItem)
					{
						_keyNeedsReset = true;
						_key = string.Empty;
						e.Handled = true;
						firstMenuItem.Focus();
					}

					break;
				}
				case Key.End:
				{
					if (Keyboard.Modifiers != ModifierKeys.None && Keyboard.Modifiers != ModifierKeys.Control)
					{
						break;
					}

					var itemList = CurrentItems;
					if (!itemList.IsEmpty && itemList[itemList.Count - 1] is MenuItem lastMenuItem)
					{
						_keyNeedsReset = true;
						_key = string.Empty;
						e.Handled = true;
						lastMenuItem.Focus();
					}

					break;
				}
			}
		}

		/// <summary>
		/// The items of the open submenu, or of this menu when none is open.
		/// </summary>
		private ItemCollection CurrentItems => _currentSubmenu != null ? _currentSubmenu.Items : this.Items;

		private void HandleKey()
		{
			var itemList = CurrentItems;
			var menuItems = itemList.OfType<MenuItem>().Where(MenuItemsHeaderStartsWithKey);
			if (menuItems == null || !menuItems.Any())
			{
				SystemSounds.Beep.Play();
				return;
			}

			var nextMenuItemIndex = GetNextMenuItemIndex(itemList, menuItems);
			var nextMenuItemPosition = itemList.IndexOf(menuItems.ElementAt(nextMenuItemIndex));
			if (itemList[nextMenuItemPosition] is MenuItem nextMenuItem)
			{
				nextMenuItem.Focus();
			}
		}

		/// <summary>
		/// Returns the position, within the matches, of the first match after the focused item, or
		/// 0 to wrap around. Positions count every item, separators included; with no focused
		/// MenuItem the start is the item count. Example: items Open, Save, separator, Settings
		/// with Save focused (1) and key s: matches are Save(1) and Settings(3), Settings is the
		/// first past 1, so 1 is returned.
		/// </summary>
		private static int GetNextMenuItemIndex(ItemCollection items, IEnumerable<MenuItem> menuItemsFitsKey)
		{
			var focusedItemIndex = 0;
			foreach (var itemobj in items)
			{
				if (itemobj is MenuItem itemMenuItem && itemMenuItem.IsFocused)
				{
					break;
				}

				focusedItemIndex++;
			}

			foreach (var menuItem in menuItemsFitsKey)
			{
				if (items.IndexOf(menuItem) > focusedItemIndex)
				{
					return menuItemsFitsKey.ToList().IndexOf(menuItem);
				}
			}

			return 0;
		}

		private void ResetKey()
		{
			if (!string.IsNullOrEmpty(_key))
			{
				// Keeping the first character means typing that same letter next resumes cycling,
				// while any other letter starts a fresh prefix.
				_key = _key.Substring(0, 1);
				_keyNeedsReset = true;
			}
		}

		private bool MenuItemsHeaderStartsWithKey(MenuItem menuItem) => menuItem.Header.ToString().StartsWith(_key, StringComparison.OrdinalIgnoreCase);
	}
}
