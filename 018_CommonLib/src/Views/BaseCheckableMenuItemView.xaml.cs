using CommonLib.Helpers;
using CommonLib.ViewModels;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;

namespace CommonLib.Views;

/// <summary>
/// Interaction logic for BaseCheckableMenuItemView.xaml
/// </summary>
public partial class BaseCheckableMenuItemView : UserControl
{

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="BaseCheckableMenuItemView"/> class.
    /// </summary>
    public BaseCheckableMenuItemView()
    {
        InitializeComponent();
        // Click is subscribed in Loaded and removed in Unloaded, so a control that is loaded again
        // holds one subscription, not two.
        this.Loaded += View_Loaded;
        this.Unloaded += View_Unloaded;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets the associated <see cref="CheckableMenuItemViewModel"/> from the DataContext.
    /// </summary>
    private CheckableMenuItemViewModel? ViewModel => DataContext as CheckableMenuItemViewModel;

    #endregion

    #region Methods

    /// <summary>
    /// Handles the Loaded event of the view.
    /// </summary>
    private void View_Loaded(object sender, RoutedEventArgs e)
    {
        CbCheckableItem.Click += OnCheckableItemClicked;
    }

    /// <summary>
    /// Handles the Unloaded event of the view.
    /// </summary>
    private void View_Unloaded(object sender, RoutedEventArgs e)
    {
        CbCheckableItem.Click -= OnCheckableItemClicked;
    }

    /// <summary>
    /// Handles the Click event for the checkable item.
    /// </summary>
    private void OnCheckableItemClicked(object sender, RoutedEventArgs e)
    {
        // Update AutomationProperties.Name property
        if (ViewModel != null)
        {
            // The accessible name is set before the live region event below, so the screen reader
            // reads the new name; with no view model the event still fires with the old name.
            string newName = ViewModel.GetCheckableName(false);
            AutomationProperties.SetName(CbCheckableItem, newName);
        }

        // Trigger the screen reader going on
        UIAutomationHelper.RaiseLiveRegionChangedEvent(CbCheckableItem);
    }

    #endregion

}
