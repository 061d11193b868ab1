using CommonLib.Helpers;
using CommonLib.ViewModels;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;

namespace CommonLib.Views;

/// <summary>
/// Interaction logic for BaseComboBoxMenuItemView.xaml
/// </summary>
public partial class BaseComboBoxMenuItemView : UserControl
{

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="BaseComboBoxMenuItemView"/> class.
    /// </summary>
    public BaseComboBoxMenuItemView()
    {
        InitializeComponent();
        this.Loaded += View_Loaded;
        this.Unloaded += View_Unloaded;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets the associated <see cref="AbstractBaseMenuItemViewModel"/> from the DataContext.
    /// </summary>
    private AbstractBaseMenuItemViewModel? ViewModel => DataContext as AbstractBaseMenuItemViewModel;

    #endregion

    #region Methods

    /// <summary>
    /// Handles the Loaded event of the view.
    /// </summary>
    private void View_Loaded(object sender, RoutedEventArgs e)
    {
        // Subscribed in Loaded and removed in Unloaded, so a view that is loaded again does not
        // subscribe twice.
        CbSelectItem.LostKeyboardFocus += OnSelectKeyboardFocusLost;
        CbSelectItem.DropDownClosed += OnSelectDropDownClosed;
        CbSelectItem.DropDownOpened += OnSelectDropDownOpened;
    }

    /// <summary>
    /// Handles the DropDownOpened event for the select item.
    /// </summary>
    private void OnSelectDropDownOpened(object? sender, EventArgs e)
    {
        // While the list is open, focus changes do not call TriggerItem, so opening and closing
        // each call it exactly once.
        CbSelectItem.LostKeyboardFocus -= OnSelectKeyboardFocusLost;
        ViewModel?.TriggerItem();
    }

    /// <summary>
    /// Handles the DropDownClosed event for the select item.
    /// </summary>
    private void OnSelectDropDownClosed(object? sender, EventArgs e)
    {
        ViewModel?.TriggerItem();
        // Reattached only after TriggerItem, so closing the list triggers once and a later focus
        // loss triggers again.
        CbSelectItem.LostKeyboardFocus += OnSelectKeyboardFocusLost;
    }

    /// <summary>
    /// Handles the Unloaded event of the view.
    /// </summary>
    private void View_Unloaded(object sender, RoutedEventArgs e)
    {
        // Removing a handler that is not attached has no effect, so this also holds if the view
        // unloads while the list is open and the focus handler is detached.
        CbSelectItem.LostKeyboardFocus -= OnSelectKeyboardFocusLost;
        CbSelectItem.DropDownClosed -= OnSelectDropDownClosed;
        CbSelectItem.DropDownOpened -= OnSelectDropDownOpened;
    }

    /// <summary>
    /// Handles the LostKeyboardFocus event for the select item.
    /// </summary>
    private void OnSelectKeyboardFocusLost(object sender, KeyboardFocusChangedEventArgs e)
    {
        ViewModel?.TriggerItem();
    }
    #endregion
}
