/*
 * Hosts a keyboard-driven, screen-reader-aware list of math expressions whose actions all go to a
 * MathMenuViewModel taken from DataContext. When the DataContext changes, the view finds the inner
 * ListView, hands the view model a focus command and rebuilds the context menu around the current
 * view model. Loading attaches the key, mouse, menu and static title-change handlers, and
 * unloading detaches them, so the handlers are live only while the control is in the tree.
 * Shortcut keys, context menu entries and double-click reach the same view model methods.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Design;
using System.IO.Pipes;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.TextFormatting;
using System.Windows.Markup;

namespace App.GraphSettings;

using CommonLib.Views;
using CommonLib.Constants;
using CommonLib.Utils;
using CommonLib.Helpers;


/// <summary>
/// Interaction logic for ItemListView.xaml
/// </summary>
public sealed partial class ItemListView : UserControl
{
	/// <summary>
	/// Created once in the constructor; its items are replaced on every DataContext change, so a
	/// single menu instance stays wired to the Opened handler.
	/// </summary>
	private readonly BaseContextMenu _contextMenu;
	/// <summary>
	/// Stays null until a non-null view model arrives, so the title-change handler does nothing
	/// before then.
	/// </summary>
	private ListView? _searchResultsListBox;

	public ItemListView()
	{
		InitializeComponent();

		_contextMenu = new BaseContextMenu();
		Loaded += OnLoaded;
		Unloaded += OnUnloaded;
		DataContextChanged += OnDataContextChanged;
	}

	/// <summary>
	/// The bound view model of the item list view.
	/// </summary>
	private MathMenuViewModel? ViewModel => DataContext as MathMenuViewModel;

	private void OnLoaded(object sender, RoutedEventArgs e)
	{
		// Removing before adding keeps exactly one subscription, since OnUnloaded drops it and the
		// constructor already added it.
		DataContextChanged -= OnDataContextChanged;
		DataContextChanged += OnDataContextChanged;

		// Without a view model, none of the input handlers below are attached for this load.
		if(ViewModel == null)
		{
			return;
		}

		if(_contextMenu != null)
		{
			_contextMenu.Opened += ContextMenuOpened;
		}

		KeyDown += BaseViewKeyDown;
		MouseDoubleClick += OnRaiseDoubleClickEvent;
		PreviewKeyDown += OnPreviewKeyDown;

		// TitleChanged is reached through the type, so it is shared by all items; the matching
		// removal in OnUnloaded releases this view from it.
		MathEquationMenuItemViewModel.TitleChanged += OnItemTitleChanged;
		ViewModel.ViewModelFocus();
	}

	private void OnUnloaded(object sender, RoutedEventArgs e)
	{
		if(_contextMenu != null)
		{
			_contextMenu.Opened -= ContextMenuOpened;
		}

		KeyDown -= BaseViewKeyDown;
		MouseDoubleClick -= OnRaiseDoubleClickEvent;
		PreviewKeyDown -= OnPreviewKeyDown;
		DataContextChanged -= OnDataContextChanged;

		MathEquationMenuItemViewModel.TitleChanged -= OnItemTitleChanged;
	}

	/// <summary>
	/// refocuses the view model when escape is pressed
	/// </summary>
	/// <param name="sender">the sender of the key event</param>
	/// <param name="e">the arguments of the key event</param>
	private void OnPreviewKeyDown(object sender, KeyEventArgs e)
	{
		if(e.Key == Key.Escape)
		{
			ViewModel?.ViewModelFocus();
		}
	}

	/// <summary>
	/// Refreshes the accessible name of the selected row after a rename and announces the change.
	/// The check against Title.DisplayString means only a rename of the current selection is
	/// reported; renames of other items are ignored.
	/// </summary>
	private void OnItemTitleChanged(string propertyOld, string propertyNew)
	{
		if(_searchResultsListBox == null)
		{
			return;
		}

		object? item = _searchResultsListBox.SelectedItem;
		if(item is MathEquationMenuItemViewModel selectedItem && selectedItem.Title.DisplayString == propertyNew)
		{
			var container = _searchResultsListBox.ItemContainerGenerator.ContainerFromItem(item) as ListBoxItem;
			// ContainerFromItem gives null when no row exists for the item, for example one
			// scrolled out of a virtualized list.
			if(container == null)
			{
				return;
			}

			AutomationProperties.SetName(container, propertyNew);

			UIAutomationHelper.RaisePropertyChanged(
				container,
				AutomationElementIdentifiers.NameProperty,
				propertyOld,
				propertyNew);
		}
	}

	/// <summary>
	/// Shortcut map for the list. Modifier checks use equality, so Ctrl+Shift+E matches none of the
	/// Ctrl cases. Enter leaves Handled false, so the key keeps routing after the item is
	/// triggered.
	/// </summary>
	private void BaseViewKeyDown(object? sender, KeyEventArgs e)
	{

		switch(e.Key)
		{
			case Key.Enter:
				ViewModel?.TriggerSelectedItem();
				break;

			// This guarded case must stay above the plain Delete case: Ctrl+Delete clears
			// everything, while Delete alone removes only the selection.
			case Key.Delete when Keyboard.Modifiers == ModifierKeys.Control:
				ViewModel?.ClearAll();
				e.Handled = true;
				break;

			case Key.Delete:
				ViewModel?.RemoveSelectedItem();
				e.Handled = true;
				break;

			case Key.E when Keyboard.Modifiers == ModifierKeys.Control:
				ViewModel?.SendValidityToWeb();
				e.Handled = true;
				break;

			case Key.H when Keyboard.Modifiers == ModifierKeys.Control:
				AnnounceSelectedExpression();
				e.Handled = true;
				break;

			case Key.K when Keyboard.Modifiers == ModifierKeys.Control:
				ViewModel?.ValidateAndFocusSelected();
				e.Handled = true;
				break;

			case Key.N when Keyboard.Modifiers == ModifierKeys.Control:
				ViewModel?.CreateNewExpression();
				e.Handled = true;
				break;

			case Key.O when Keyboard.Modifiers == ModifierKeys.Control:
				ViewModel?.OpenFileAsync();
				e.Handled = true;
				break;

			case Key.S when Keyboard.Modifiers == ModifierKeys.Control:
				ViewModel?.ExportAllAsync();
				e.Handled = true;
				break;

			case Key.T when Keyboard.Modifiers == ModifierKeys.Control:
				ViewModel?.ShowSelectedExpression();
				e.Handled = true;
				break;

			// While Alt is held, WPF reports Key.System and puts the real key in SystemKey, so
			// this matches Alt+S.
			case Key.System when e.SystemKey == Key.S:
				ViewModel?.SaveChanges();
				e.Handled = true;
				break;
		}
	}

	private void OnDataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs eventArgs)
	{
		if(ViewModel == null)
		{
			return;
		}

		// This relies on the XAML hosting a BaseMenuListView, whose list is named "ListViewItems".
		// Any other content makes the cast throw.
		_searchResultsListBox = (ListView)((BaseMenuListView)ContentHost.Content).FindName("ListViewItems");
		// Replaced on each DataContext change, so the newest view model is the one that can move
		// focus to _title.
		ViewModel.InitMessageFocusCommand = new DelegateCommand(ViewModel_InitMessageFocusCommand);

		AddContextMenuForCurrent();
	}

	/// <summary>
	/// Builds the menu entries from the current view model, each pairing a localized header with
	/// gesture text for the shortcut.
	/// </summary>
	private void AddContextMenuForCurrent()
	{
		if(ViewModel == null)
		{
			return;
		}

		var items = new object[]
		{
			ContextMenuUtil.CreateContextMenuItem(
				MessageResources.GetText43(),
				ContextMenuUtil.FormatInputGestureText(ModifierKeyStrings.GetText13(), LocalizedStrings.GetText13()),
				new DelegateCommand(ViewModel.CreateNewExpression),
				false,
				false),
			ContextMenuUtil.CreateContextMenuItem(
				MessageResources.GetText42(),
				ContextMenuUtil.FormatInputGestureText(ModifierKeyStrings.GetText12(), LocalizedStrings.GetText12()),
				new DelegateCommand(ViewModel.TriggerSelectedItem),
				false,
				false),
			ContextMenuUtil.CreateContextMenuItem(
				MessageResources.GetText10(),
				ContextMenuUtil.FormatInputGestureText(ModifierKeyStrings.GetText03(), LocalizedStrings.GetText03()),
				new DelegateCommand(ViewModel.RemoveSelectedItem),
				false,
				false),
			ContextMenuUtil.CreateContextMenuItem(
				MessageResources.GetText09(),
				ContextMenuUtil.FormatInputGestureText(ModifierKeyStrings.GetText02(), LocalizedStrings.GetText02()),
				new DelegateCommand(ViewModel.ClearAll),
				false,
				false),
			ContextMenuUtil.CreateContextMenuItem(
				MessageResources.GetText33(),
				ContextMenuUtil.FormatInputGestureText(ModifierKeyStrings.GetText10(), LocalizedStrings.GetText10()),
				new DelegateCommand(OnOpenFile),
				false,
				false),
			ContextMenuUtil.CreateContextMenuItem(
				MessageResources.GetExportAllText(),
				ContextMenuUtil.FormatInputGestureText(ModifierKeyStrings.GetText07(), LocalizedStrings.GetText07()),
				new DelegateCommand(OnExportAll),
				false,
				false),
			ContextMenuUtil.CreateContextMenuItem(
				MessageResources.GetReadExpressionText(),
				ContextMenuUtil.FormatInputGestureText(ModifierKeyStrings.GetText01(), LocalizedStrings.GetText01()),
				new DelegateCommand(AnnounceSelectedExpression),
				false,
				false),
			ContextMenuUtil.CreateContextMenuItem(
				MessageResources.GetText11(),
				ContextMenuUtil.FormatInputGestureText(ModifierKeyStrings.GetText04(), LocalizedStrings.GetText04()),
				new DelegateCommand(ViewModel.ValidateAndFocusSelected),
				false,
				false),
			ContextMenuUtil.CreateContextMenuItem(
				MessageResources.GetText53(),
				ContextMenuUtil.FormatInputGestureText(ModifierKeyStrings.GetText14(), LocalizedStrings.GetText14()),
				new DelegateCommand(ViewModel.ShowSelectedExpression),
				true,
				false),
			ContextMenuUtil.CreateContextMenuItem(
				MessageResources.GetText13(),
				ContextMenuUtil.FormatInputGestureText(ModifierKeyStrings.GetText06(), LocalizedStrings.GetText06()),
				new DelegateCommand(ViewModel.SendValidityToWeb),
				false,
				false),
			ContextMenuUtil.CreateContextMenuItem(
				MessageResources.GetSaveText(),
				ContextMenuUtil.FormatInputGestureText(ModifierKeyStrings.GetText08(), LocalizedStrings.GetText08()),
				new DelegateCommand(ViewModel.SaveChanges),
				false,
				false),
		};

		// Clearing first stops a second DataContext change from appending a duplicate set of
		// entries.
		_contextMenu?.Items.Clear();
		foreach(var item in items)
		{
			_contextMenu?.Items.Add(item);
			if(item is MenuItem menuItem)
			{
				// Gives each entry an accessible name of the form header, tab, gesture text, so a
				// screen reader reads the shortcut too.
				AutomationProperties.SetName(menuItem, $"{menuItem.Header}" + $"\t{menuItem.InputGestureText}");
			}
		}

		ContextMenu = _contextMenu;
	}

	/// <summary>
	/// Before the menu shows, updates the check state of the entry whose header is GetText53, the
	/// same text used to build it. With no selected equation item the check state is left
	/// unchanged.
	/// </summary>
	private void ContextMenuOpened(object sender, RoutedEventArgs e)
	{
		MathEquationMenuItemViewModel? currentItemSelected = ViewModel?.SelectedItem as MathEquationMenuItemViewModel;

		if(currentItemSelected == null)
		{
			return;
		}

		bool isFunction = currentItemSelected.KeyMathExpression.GetModel().IsFunction();
		bool isTrigonometry = currentItemSelected.KeyMathExpression.GetModel().IsTrigonometry();

		var menuItem = ContextMenuUtil.GetContextMenuItemByName(_contextMenu, MessageResources.GetText53());
		if(menuItem != null)
		{
			// Checked only when both tests pass: a function that is not trigonometric gives false,
			// as does a trigonometric model that is not a function.
			menuItem.IsChecked = isFunction && isTrigonometry;
		}
	}

	/// <summary>
	/// The command parameter is not used; the command only moves keyboard focus to the _title
	/// element.
	/// </summary>
	private void ViewModel_InitMessageFocusCommand(object command)
	{
		_title.Focus();
	}

	private void OnRaiseDoubleClickEvent(object sender, MouseButtonEventArgs e)
	{
		ViewModel?.TriggerSelectedItem();
	}

	/// <summary>
	/// Reads the selected expression text aloud through a UI Automation notification raised on this
	/// control, rather than changing focus or selection.
	/// </summary>
	private void AnnounceSelectedExpression()
	{
		if(ViewModel == null)
		{
			return;
		}

		UIAutomationHelper.RaiseNotification(
			ViewModel.GetSelectedExpressionText(),
			this,
			LocalizableString.Instance.Reading);

	}

	/// <summary>
	/// Context menu commands pass a parameter, so these wrappers take it and await the async view
	/// model call.
	/// </summary>
	private async void OnOpenFile(object parameter)
	{
		await ViewModel!.OpenFileAsync();
	}

	private async void OnExportAll(object parameter)
	{
		await ViewModel!.ExportAllAsync();
	}
}
