/*
 * Displays one file-system entry and lets the user rename it in place by swapping a name label for
 * a text box. Whenever the data context changes, the view model's RenameCommand is replaced with a
 * handler here that shows the box and preselects text. Keyboard and focus events then either
 * commit through the view model's rename and dialog methods or restore the old name. Icons are
 * fetched from the view model only once the image becomes visible, and event subscriptions are
 * attached on load or data context change and removed on unload.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using CommonLib.Helpers;
using CommonLib.Resources;
using CommonLib.Utils;
using FileManagerLib.Models.Enums;
using FileManagerLib.ViewModels;

namespace FileManagerLib.Views;

public partial class SystemEntryView : UserControl
{
    #region Constructor

    public SystemEntryView()
    {
        InitializeComponent();

        // Setup
        DataContextChanged += OnDataContextChanged;
        Loaded += OnLoaded;
        Unloaded += OnUnloaded;
    }

    #endregion Constructor

    #region Properties

    private SystemEntryViewModel? SystemEntryViewModel => DataContext as SystemEntryViewModel;

    #endregion Properties

    #region Event handling

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        // Subscribe to events
        EntryRenameBox.LostFocus += EntryRenameBoxLostFocus;
        PreviewKeyDown += PreviewKeyDownHandler;
        // Removing before adding keeps a single subscription, since OnDataContextChanged also
        // attaches this handler and Loaded can fire more than once.
        IconImage.IsVisibleChanged -= OnIconImageVisibleChanged;
        IconImage.IsVisibleChanged += OnIconImageVisibleChanged;
    }

    private void OnUnloaded(object sender, RoutedEventArgs e)
    {
        // Unsubscribe from events
        EntryRenameBox.LostFocus -= EntryRenameBoxLostFocus;
        PreviewKeyDown -= PreviewKeyDownHandler;

        if (IconImage is not null)
        {
            IconImage.IsVisibleChanged -= OnIconImageVisibleChanged;
        }
    }

    /// <summary>
    /// Icons load only when the image becomes visible. IconImage is copied first so that the same
    /// image is used throughout this call.
    /// </summary>
    private async void OnIconImageVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        // Guard clauses
        var iconImage = IconImage;

        if (SystemEntryViewModel is null || iconImage?.IsVisible != true)
        {
            return;
        }

        var imageSource = await SystemEntryViewModel.LoadIconImage();

        // Visibility is checked again after the await because the image may have been hidden while
        // the icon was loading; the source is then set at Loaded priority on the image's
        // dispatcher.
        if (iconImage?.IsVisible == true
            && imageSource != null)
        {
            await iconImage.Dispatcher.BeginInvoke(() => iconImage.Source = imageSource, System.Windows.Threading.DispatcherPriority.Loaded);
        }
        else
        {
            Zaltaria.NLogger.NLogger.Debug("SystemEntryView::OnIconImageVisibleChanged", "Icon image not applied", 58);
        }
    }

    private void PreviewKeyDownHandler(object sender, KeyEventArgs e)
    {
        // Tab and Enter commit, Escape reverts; marking the event handled stops the key from
        // reaching the focused child, so Tab does not move focus. As a preview handler on the
        // whole control it intercepts these keys for every element inside it.
        switch (e.Key)
        {
            case Key.Tab:
            case Key.Enter:
                HandleRename();
                e.Handled = true;
                break;
            case Key.Escape:
                RevertRename();
                e.Handled = true;
                break;
        }
    }

    private void EntryRenameBoxLostFocus(object sender, RoutedEventArgs e) => EnableEntryRename();

    #endregion Event handling

    #region Methods

    /// <summary>
    /// Ends editing despite its name: it shows the label, hides the box and clears the container
    /// selection, and losing focus from the box lands here without committing the typed text.
    /// </summary>
    private void EnableEntryRename()
    {
        EntryName.Visibility = Visibility.Visible;
        EntryRenameBox.Visibility = Visibility.Hidden;
        SetContainerSelected(false);
    }

    private void DisableEntryRename()
    {
        EntryName.Visibility = Visibility.Hidden;
        EntryRenameBox.Visibility = Visibility.Visible;
    }

    private void HandleRename()
    {
        // Guard clauses
        if (SystemEntryViewModel is null)
        {
            return;
        }

        if (string.IsNullOrEmpty(EntryRenameBox.Text))
        {
            RevertRename();
            return;
        }

        var hasBeenRenamed = false;

        // Each dialog branch passes the rename as a callback that stores its result in
        // hasBeenRenamed, and RevertRename as the cancel callback; a branch is taken only when its
        // dialog method returns true, otherwise evaluation falls to the next condition and finally
        // to a direct rename.
        if (SystemEntryViewModel.IsExtensionDifferent()
            && SystemEntryViewModel.IsEntryAFile()
            && SystemEntryViewModel.ShowFileExtensionWarning(() => hasBeenRenamed = SystemEntryViewModel != null && SystemEntryViewModel.RenameEntry(), RevertRename))
        {
            SubmitRename(hasBeenRenamed);
        }
        else if (SystemEntryViewModel.IsSameNameInDirectory()
            && !EntryRenameBox.Text.Equals(EntryName.Text, StringComparison.OrdinalIgnoreCase)
            && SystemEntryViewModel.ShowSameNameYesNoMessageBox(() => hasBeenRenamed = SystemEntryViewModel != null && SystemEntryViewModel.RenameEntry(), RevertRename))
        {
            SubmitRename(hasBeenRenamed);
        }
        else
        {
            hasBeenRenamed = SystemEntryViewModel.RenameEntry();
            SubmitRename(hasBeenRenamed);
        }
    }

    /// <summary>
    /// A successful rename copies the box text to the label, reselects the container and returns
    /// focus to this control; a failed one is reverted.
    /// </summary>
    private void SubmitRename(bool hasBeenRenamed)
    {
        // Guard clauses
        if (!hasBeenRenamed)
        {
            RevertRename();
            return;
        }

        EnableEntryRename();  // this must be before Name TextBox Text is updated because otherwise UI does not update
        EntryName.Text = EntryRenameBox.Text;
        SetContainerSelected(true);
        Focus();
    }

    private void RevertRename()
    {
        EnableEntryRename();  // this must be before Rename TextBox Text is updated because otherwise UI does not update
        EntryRenameBox.Text = EntryName.Text;
        SetContainerSelected(true);
        Focus();
    }

    private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        // Setup
        if (SystemEntryViewModel != null)
        {
            IconImage.IsVisibleChanged -= OnIconImageVisibleChanged;
            IconImage.IsVisibleChanged += OnIconImageVisibleChanged;
            SystemEntryViewModel.RenameCommand = new DelegateCommand(RenameHandler);

            // Special case for New Directory, we start by renaming
            if (SystemEntryViewModel.Entry.Type == SystemEntryType.NewDirectory)
            {
                SystemEntryViewModel.Entry.Type = SystemEntryType.Directory;
                SystemEntryViewModel.RenameCommand.Execute(SystemEntryType.Directory);
            }
        }
    }

    private void SetContainerSelected(bool enabled)
    {
        if (SystemEntryViewModel is not null)
        {
            SystemEntryViewModel.IsContainerSelected = enabled;
        }
    }

    private void RenameHandler(object? param)
    {
        DisableEntryRename();
        // Focus and selection are queued at Background priority so they run after the dispatcher's
        // higher-priority work for the box that was just made visible.
        DispatcherHelper.Dispatcher.InvokeAsync(() =>
        {
            EntryRenameBox.Focus();

            // Directories get their whole name selected, while other entries get the part before
            // the last dot: report.txt has its dot at index 6, so Select(0, 6) picks report, and a
            // name with no dot such as README is selected in full.
            if (param is SystemEntryType type && type == SystemEntryType.Directory)
            {
                EntryRenameBox.SelectAll();
            }
            else
            {
                var lastDotIndex = EntryRenameBox.Text.LastIndexOf('.');
                var selectionEnd = lastDotIndex < 0 ? EntryRenameBox.Text.Length : lastDotIndex;
                EntryRenameBox.Select(0, selectionEnd);
            }
        }, System.Windows.Threading.DispatcherPriority.Background);
    }

    #endregion Methods
}
