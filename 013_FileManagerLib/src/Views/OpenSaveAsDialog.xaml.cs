/*
 * Provides the view part of an open or save file dialog, driven by an OpenSaveAsDialogViewModel
 * taken from DataContext. The Loaded handler reads the mode from the view model, attaches the
 * keyboard and selection handlers, and builds the mode-specific bindings. The Unloaded handler
 * detaches those handlers and clears the button commands. Whenever DataContext changes to a view
 * model, it gets a command it can use to focus the file-name box. The view model must already be
 * the DataContext when the control loads, or nothing is wired.
 */
using CommonLib.Utils;
using FileManagerLib.Models.Const;
using FileManagerLib.Models.Enums;
using FileManagerLib.ViewModels;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace FileManagerLib.Views
{
    public partial class OpenSaveAsDialog : UserControl
    {
        /// <summary>
        /// Captured once at Loaded, and left null if no view model was present then, so every
        /// mode-dependent branch below is skipped.
        /// </summary>
        private FileManagerMode? fileManagerMode;

        public OpenSaveAsDialog()
        {
            InitializeComponent();

            Loaded += OpenSaveAsDialog_Loaded;
            Unloaded += OpenSaveAsDialog_Unloaded;

            DataContextChanged += OpenSaveAsDialog_DataContextChanged;
        }

        /// <summary>
        /// Returns null when DataContext is missing or of another type, which every handler checks
        /// before use.
        /// </summary>
        private OpenSaveAsDialogViewModel? vm => DataContext as OpenSaveAsDialogViewModel;

        private void OpenSaveAsDialog_Loaded(object sender, RoutedEventArgs e)
        {
            if (vm == null) return;

            this.fileManagerMode = vm.FileManagerMode;

            FileFilterComboBox.PreviewKeyDown += OnPreviewKeyDown;
            FileFilterComboBox.SelectionChanged += OnFileFilterComboBoxSelectionChanged;
            FileManager.SystemEntryList.SelectionChanged += OnSelectionChanged;
            this.KeyDown += OpenSaveAsDialog_KeyDown;

            SetBindingForStable();
        }

        private void OpenSaveAsDialog_KeyDown(object sender, KeyEventArgs e)
        {
            // Auto-repeated keys are ignored, so holding Enter or Escape acts only once.
            if (e.IsRepeat)
            {
                return;
            }

            switch (e.Key)
            {
                case Key.Escape:
                    {
                        // Escape and Enter are marked handled so they stop bubbling to ancestors,
                        // and all other keys pass through untouched.
                        e.Handled = true;
                        vm?.EscapeAction();
                        return;
                    }
                case Key.Enter:
                    {
                        e.Handled = true;
                        vm?.TriggerFileItem();
                        return;
                    }
            }
        }

        private void OpenSaveAsDialog_Unloaded(object sender, RoutedEventArgs e)
        {
            FileFilterComboBox.PreviewKeyDown -= OnPreviewKeyDown;
            FileFilterComboBox.SelectionChanged -= OnFileFilterComboBoxSelectionChanged;
            FileManager.SystemEntryList.SelectionChanged -= OnSelectionChanged;
            this.KeyDown -= OpenSaveAsDialog_KeyDown;

            // Clearing the commands drops the buttons' links to the view model's commands once the
            // control leaves the tree.
            ActionButton.Command = null;
            CancelButton.Command = null;
        }

        private void OpenSaveAsDialog_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (vm == null) return;

            // Each new view model gets its own command, so it can move focus to the file-name box
            // without referencing the view.
            vm.FileNameFocusCommand = new DelegateCommand(OnFileNameGotFocus);
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Down, or Enter in open mode, opens the closed drop-down. Marking it handled in the
            // preview phase keeps the ComboBox from changing selection, and keeps Enter from
            // reaching this control's KeyDown, which would trigger the file item.
            if ((e.Key == Key.Down ||
                (this.fileManagerMode == FileManagerMode.OpenDialog && e.Key == Key.Enter)) &&
                !FileFilterComboBox.IsDropDownOpen)
            {
                FileFilterComboBox.IsDropDownOpen = true;
                e.Handled = true;
            }
            else if (e.Key == Key.Tab && FileFilterComboBox.IsDropDownOpen)
            {
                // Tab on the open list commits the first highlighted container. ContainerFromIndex
                // returns null for items not yet generated. If nothing is highlighted the
                // selection stays as it was, and the list closes either way.
                ComboBox comboBox = (ComboBox)sender;
                for (int i = 0; i < comboBox.Items.Count; i++)
                {
                    ComboBoxItem? item = (ComboBoxItem?)comboBox.ItemContainerGenerator.ContainerFromIndex(i);
                    if (item != null && item.IsHighlighted)
                    {
                        comboBox.SelectedIndex = i;
                        break;
                    }
                }
                comboBox.IsDropDownOpen = false;
            }
        }

        private void OnFileFilterComboBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Changing the filter moves the entry list's selection back to its first row.
            FileManager.SystemEntryList.SelectedIndex = 0;
        }

        private void SetBindingForStable()
        {
            // TwoWay with PropertyChanged pushes each keystroke into SaveAsFileName, which save
            // mode then passes as the action parameter.
            FileNameTextBox.SetBinding(TextBox.TextProperty, new Binding(nameof(OpenSaveAsDialogViewModel.SaveAsFileName))
            {
                Source = vm,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
            });

            // Open mode makes the name box read-only and sends the selected entry as the
            // parameter. Save mode sends the typed name instead. Any other mode leaves the
            // button's content and parameter unset.
            if (this.fileManagerMode == FileManagerMode.OpenDialog)
            {
                // Opening
                FileNameTextBox.IsReadOnly = true;
                ActionButton.Content = FileManagerLib.Resources.Strings.Strings.Open;
                ActionButton.SetBinding(Button.CommandParameterProperty, new Binding(nameof(OpenSaveAsDialogViewModel.SelectedItem))
                {
                    Source = vm,
                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                });
            }
            else if (this.fileManagerMode == FileManagerMode.SaveDialog)
            {
                // Saving
                AutomationProperties.SetAutomationId(this, AutomationItemName.FileManagerSaving);
                ActionButton.Content = FileManagerLib.Resources.Strings.Strings.Save;
                ActionButton.SetBinding(Button.CommandParameterProperty, new Binding(nameof(OpenSaveAsDialogViewModel.SaveAsFileName))
                {
                    Source = vm,
                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                });
            }
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (vm == null) return;

            // Only open mode mirrors the list selection into the name box, so in save mode a typed
            // name is not overwritten.
            if (this.fileManagerMode == FileManagerMode.OpenDialog)
            {
                // A selection that is not a SystemEntryViewModel is passed on as null.
                ViewModels.SystemEntryViewModel? selectedItem = FileManager.SystemEntryList.SelectedItem as SystemEntryViewModel;
                vm.DisplayFileNameInOpenDialog(selectedItem);
            }
        }

        private void OnFileNameGotFocus(object? obj)
        {
            // Selecting all the text first means the user's typing replaces the whole name.
            FileNameTextBox.SelectAll();
            FileNameTextBox.Focus();
        }
    }
}
