/*
 * A ListView for menus, driven by an AbstractBaseMenuViewModel held in DataContext, that adds
 * type-ahead search, wrap-around arrow keys and focus handling for assistive tools. Typed
 * characters build a prefix, and each keystroke selects the next item whose title starts with it;
 * a debounced timer later trims the prefix back to one letter. Focus requests go through
 * FocusListViewItems, which defers the real focus to the dispatcher so that item containers exist
 * first. Input handlers are attached on Loaded and removed on Unloaded, and the unload also
 * cancels and drops the debounce source. Checkable items get their automation names updated on
 * selection and on Space or Enter.
 */
using CommonLib.Constants;
using CommonLib.Helpers;
using CommonLib.Models;
using CommonLib.ViewModels;
using CommonLib.Extensions;
using System;
using System.Linq;
using System.Media;
using System.Threading;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;


namespace CommonLib.Views
{
    /// <summary>
    /// Interaction logic for BaseMenuListView.xaml
    /// </summary>
    public partial class BaseMenuListView : ListView
    {
        public static readonly DependencyProperty ContainerHeightProperty =
            DependencyProperty.Register(nameof(ContainerHeight), typeof(double), typeof(BaseMenuListView), new PropertyMetadata(64.0));

        public static readonly DependencyProperty AutomationPropertiesNameProperty =
            DependencyProperty.Register(nameof(AutomationPropertiesName), typeof(string), typeof(BaseMenuListView), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty ContainerPaddingProperty =
            DependencyProperty.Register(nameof(ContainerPadding), typeof(Thickness), typeof(BaseMenuListView), new PropertyMetadata(new Thickness(30, 0, 0, 0)));

        /// <summary>
        /// The default is the primary screen width read once, when the static field is initialised,
        /// so a later change in screen size does not change the default.
        /// </summary>
        public static readonly DependencyProperty ContainerWidthProperty =
            DependencyProperty.Register(nameof(ContainerWidth), typeof(double), typeof(BaseMenuListView), new PropertyMetadata(SystemParameters.PrimaryScreenWidth));

        /// <summary>
        /// Nullable bool with a default of false, so a three-state value can be stored.
        /// </summary>
        public static readonly DependencyProperty IsContainerSelectedProperty =
            DependencyProperty.Register(nameof(IsContainerSelected), typeof(bool?), typeof(BaseMenuListView), new PropertyMetadata(false));

        public static readonly DependencyProperty ContainerVerticalAlignmentProperty =
            DependencyProperty.Register(nameof(ContainerVerticalAlignment), typeof(VerticalAlignment), typeof(BaseMenuListView), new PropertyMetadata(VerticalAlignment.Center));

        public static readonly DependencyProperty ContainerHorizontalAlignmentProperty =
            DependencyProperty.Register(nameof(ContainerHorizontalAlignment), typeof(HorizontalAlignment), typeof(BaseMenuListView), new PropertyMetadata(HorizontalAlignment.Left));

        public static readonly DependencyProperty ListSelectionModeProperty =
            DependencyProperty.Register(nameof(ListSelectionMode), typeof(SelectionMode), typeof(BaseMenuListView), new PropertyMetadata(SelectionMode.Single));
        public static readonly DependencyProperty VerticalScrollbarVisibilityProperty =
            DependencyProperty.Register(nameof(VerticalScrollbarVisibility), typeof(ScrollBarVisibility), typeof(BaseMenuListView), new PropertyMetadata(ScrollBarVisibility.Auto));
        /// <summary>
        /// Accumulated type-ahead text; OnResetPrefixTimeFinished trims it to its first character,
        /// and OnSelectionChanged clears it when the user selects an item starting with another
        /// letter.
        /// </summary>
        private string prefix = string.Empty;
        /// <summary>
        /// When true, the next typed character replaces the prefix instead of extending it.
        /// </summary>
        private bool newPrefix = true;
        /// <summary>
        /// Set while FindNextItemThatStartsWithPrefix changes the selection, so OnSelectionChanged
        /// does not treat the search's own selection changes as the user moving away from the
        /// prefix.
        /// </summary>
        private bool ignoreEvents = false;
        /// <summary>
        /// Passed by ref to TimingHelper.Debounce for the prefix reset; cancelled, disposed and set
        /// to null when the view unloads.
        /// </summary>
        private CancellationTokenSource cancellationToken;
        /// <summary>
        /// Null whenever DataContext is not an AbstractBaseMenuViewModel; most handlers return
        /// early or do nothing in that case.
        /// </summary>
        private AbstractBaseMenuViewModel ContextModel => DataContext as AbstractBaseMenuViewModel;
        public BaseMenuListView()
        {
            // Loads the XAML by pack URI and hooks lifetime events here; the input handlers are
            // attached only once the view has loaded.
            this.LoadViewFromUri("/CommonLib;component/Views/BaseMenuListView.xaml");
            this.Loaded += this.OnListViewLoaded;
            this.Unloaded += this.OnListViewUnloaded;
            this.DataContextChanged += this.OnDataContextChanged;
            cancellationToken = new CancellationTokenSource();
        }
        public double ContainerHeight { get => (double)this.GetValue(ContainerHeightProperty); set => this.SetValue(ContainerHeightProperty, value); }

        public string AutomationPropertiesName { get => (string)this.GetValue(AutomationPropertiesNameProperty); set => this.SetValue(AutomationPropertiesNameProperty, value); }

        public Thickness ContainerPadding { get => (Thickness)this.GetValue(ContainerPaddingProperty); set => this.SetValue(ContainerPaddingProperty, value); }

        public double ContainerWidth { get => (double)this.GetValue(ContainerWidthProperty); set => this.SetValue(ContainerWidthProperty, value); }

        public bool? IsContainerSelected { get => (bool?)this.GetValue(IsContainerSelectedProperty); set => this.SetValue(IsContainerSelectedProperty, value); }

        public VerticalAlignment ContainerVerticalAlignment { get => (VerticalAlignment)this.GetValue(ContainerVerticalAlignmentProperty); set => this.SetValue(ContainerVerticalAlignmentProperty, value); }

        public HorizontalAlignment ContainerHorizontalAlignment { get => (HorizontalAlignment)this.GetValue(ContainerHorizontalAlignmentProperty); set => this.SetValue(ContainerHorizontalAlignmentProperty, value); }
        public SelectionMode ListSelectionMode { get => (SelectionMode)this.GetValue(ListSelectionModeProperty); set => this.SetValue(ListSelectionModeProperty, value); }
        public ScrollBarVisibility VerticalScrollbarVisibility { get => (ScrollBarVisibility)this.GetValue(VerticalScrollbarVisibilityProperty); set => this.SetValue(VerticalScrollbarVisibilityProperty, value); }

        protected virtual void OnListViewLoaded(object sender, RoutedEventArgs e)
        {
            // Focuses the first item and then attaches the six input handlers that
            // OnListViewUnloaded removes again.
            this.FocusListViewItems();
            this.MouseDoubleClick += this.OnMouseDoubleClick;
            this.KeyUp += this.OnKeyUp;
            this.KeyDown += this.OnKeyDown;
            this.SelectionChanged += this.OnSelectionChanged;
            this.PreviewTextInput += this.OnPreviewTextInput;
            this.PreviewKeyDown += this.OnPreviewKeyDown;
        }

        protected virtual void OnListViewUnloaded(object sender, RoutedEventArgs e)
        {
            this.MouseDoubleClick -= this.OnMouseDoubleClick;
            this.KeyUp -= this.OnKeyUp;
            this.KeyDown -= this.OnKeyDown;
            this.SelectionChanged -= this.OnSelectionChanged;
            this.PreviewTextInput -= this.OnPreviewTextInput;
            this.PreviewKeyDown -= this.OnPreviewKeyDown;
            // Cancels the pending debounce source before disposing it, so a prefix reset can be
            // stopped when the view leaves the tree.
            cancellationToken?.Cancel();
            cancellationToken?.Dispose();
            cancellationToken = null;
        }
        /// <summary>
        /// Prefix searching
        /// </summary>
        protected void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Ctrl shortcuts and typing into a text box are passed through so they are not taken
            // as searches.
            if ((Keyboard.Modifiers == ModifierKeys.Control) || (Keyboard.FocusedElement is TextBox))
            {
                return;
            }
            string nextCharacter = e.Text;
            if (RegexConstants.LettersNumbersAndSpecialCharacters.IsMatch(nextCharacter))
            {
                // Matching characters are marked handled so the input goes no further than this
                // search.
                e.Handled = true;
                // Typing the same single letter again, for example "a" when the prefix is "a",
                // cycles to the next "a" item instead of building "aa".
                if (this.prefix.Equals(nextCharacter, StringComparison.OrdinalIgnoreCase))
                {
                    this.newPrefix = false;
                    FindNextItemThatStartsWithPrefix();
                }
                else
                {
                    // After a reset or at the start, the character begins a fresh prefix;
                    // otherwise it is appended, so "s" then "t" typed quickly searches for "st".
                    if (this.newPrefix)
                    {
                        this.prefix = nextCharacter;
                        newPrefix = false;
                        FindNextItemThatStartsWithPrefix();
                    }
                    else
                    {
                        this.prefix += nextCharacter;
                        FindNextItemThatStartsWithPrefix();
                    }
                }
                // Each accepted character restarts the debounced reset with a delay of 1000, so
                // the prefix keeps growing only while characters keep arriving within that delay.
                TimingHelper.Debounce(OnResetPrefixTimeFinished, ref cancellationToken, 1000);
            }

        }
        protected void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only selection changes not made by the search itself are considered, which
            // ignoreEvents ensures.
            if (!ignoreEvents && this.ContextModel?.SelectedItem is { } selectedItem)
            {
                var selectedItemName = selectedItem.Title.DisplayString;
                if (string.IsNullOrEmpty(selectedItemName) || string.IsNullOrEmpty(this.prefix))
                {
                    return;
                }

                // If the user selects an item whose first letter differs from the prefix's, for
                // example "Apple" while the prefix is "st", the prefix is dropped and the next
                // character starts over.
                if (!selectedItemName.Substring(0, 1).Equals(this.prefix.Substring(0, 1), StringComparison.OrdinalIgnoreCase))
                {
                    this.newPrefix = true;
                    this.prefix = string.Empty;
                }
            }

        }

        /// <summary>
        /// Resets prefixing and new prefixing
        /// </summary>
        private void OnResetPrefixTimeFinished()
        {
            if (string.IsNullOrEmpty(this.prefix))
            {
                return;
            }
            // Keeps only the first letter. For example, "st" becomes "s", so typing "s" again
            // cycles through the s-items and any other letter replaces the prefix.
            this.prefix = this.prefix.Substring(0, 1);
            this.newPrefix = true;

        }
        /// <summary>
        /// Actual logic for finding the item that starts with the character that the user typed
        /// </summary>
        private void FindNextItemThatStartsWithPrefix()
        {
            try
            {
                // The finally block clears ignoreEvents again on every path, including the early
                // returns.
                ignoreEvents = true;
                if (this.ContextModel == null)
                {
                    return;
                }
                // This is a lazy query, so Any, ElementAt and the loop in GetIndexOfNextItem each
                // filter ListItems again.
                var itemsThatHaveChar = this.ContextModel.ListItems.Where(TitleStartsWithPrefix);
                if (itemsThatHaveChar == null || !itemsThatHaveChar.Any())
                {
                    // When nothing matches it beeps and leaves both the selection and the prefix
                    // unchanged.
                    SystemSounds.Beep.Play();
                    return;
                }
                // The index is a position among the matches, which is then mapped back to a
                // position in the full ListItems list.
                int index = GetIndexOfNextItem(itemsThatHaveChar);
                int listIndex = this.ContextModel.ListItems.IndexOf(itemsThatHaveChar.ElementAt(index));
                this.ContextModel.SelectedItem = this.ContextModel.ListItems[listIndex];
                // Selection mode is Single only around this FocusListViewItems call. The focusing
                // inside it is deferred to the dispatcher, so only its synchronous part runs under
                // Single.
                if (this.ListViewItems.SelectionMode == SelectionMode.Extended)
                {
                    this.ListViewItems.SelectionMode = SelectionMode.Single;
                    FocusListViewItems(listIndex);
                    this.ListViewItems.SelectionMode = SelectionMode.Extended;
                }
                else
                {
                    FocusListViewItems(listIndex);
                }
            }
            finally
            {
                ignoreEvents = false;
            }
        }

        private bool TitleStartsWithPrefix(AbstractBaseMenuItemViewModel item)
        {
            // A case-insensitive ordinal test against the displayed title.
            return item.Title.DisplayString.StartsWith(this.prefix, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Data context was changed where we want the listview to focus on the new listview items
        /// </summary>
        protected virtual async void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.ContextModel != null)
            {
                // Gives the view model a command that calls back into FocusListViewItems. The
                // first focus is then deferred to Loaded priority so that containers for the new
                // items can exist.
                this.ContextModel.ListItemsFocusCommand = new CommonLib.Utils.DelegateCommand(this.FocusListViewItems);
                await DispatcherHelper.Dispatcher.BeginInvoke(new Action(() => CallBackFocusOnListViewItems().Invoke(null)), System.Windows.Threading.DispatcherPriority.Loaded);
            }
        }
        private Action<object> CallBackFocusOnListViewItems()
        {
            // Returns the focus method as a delegate; invoked with null, it focuses index 0.
            return this.FocusListViewItems;
        }
        protected virtual void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double clicks that are not inside a ListViewItem, such as on empty space, are
            // ignored; otherwise the view model triggers its selected item.
            if ((e.OriginalSource as DependencyObject)?.FindVisualParent<ListViewItem>() == null)
            {
                return;
            }
            this.ContextModel?.TriggerSelectedItem();
        }
        /// <summary>
        /// An empty virtual hook for derived views.
        /// </summary>
        protected virtual void OnKeyUp(object sender, KeyEventArgs e)
        {

        }
        /// <summary>
        /// starts at top of list if bottom is pressed and vice versa
        /// </summary>
        protected virtual void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Down on the last item (index Count - 1) jumps to index 0, and Up on index 0 jumps to
            // the last item.
            switch (e.Key)
            {
                case Key.Down:
                    int bottom = this.ListViewItems.Items.IndexOf(this.ContextModel?.SelectedItem);
                    if (bottom == this.ListViewItems.Items.Count - 1)
                    {
                        this.FocusListViewItems();
                    }
                    break;
                case Key.Up:
                    int top = this.ListViewItems.Items.IndexOf(this.ContextModel?.SelectedItem);
                    if (top == 0)
                    {
                        this.FocusListViewItems(this.ListViewItems.Items.Count - 1);
                    }
                    break;

            }

        }
        protected virtual void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Space or Enter on an enabled checkable item updates the container's automation name,
            // using GetCheckableName with toggleValue true, before the key is processed further.
            if ((e.Key == Key.Space || e.Key == Key.Enter) && this.ListViewItems.SelectedItem is CheckableMenuItemViewModel checkableItem && checkableItem.IsItemEnabled)
            {
                this.NotifyViewEventForListItems(checkableItem);
            }
        }
        private void NotifyViewEventForListItems(CheckableMenuItemViewModel viewModel)
        {
            object selectedItem = ListViewItems.SelectedItem;
            var selectedContainer = (this.ListViewItems.ItemContainerGenerator.ContainerFromItem(selectedItem)) as ListBoxItem;
            // The container can be missing if it has not been generated; then nothing is set or
            // raised.
            if (selectedContainer == null)
            {
                return;
            }
            string newName = viewModel.GetCheckableName(toggleValue: true);
            AutomationProperties.SetName(selectedContainer, newName);
            // Raises a name-changed automation event on the container so assistive tools pick up
            // the new name.
            UIAutomationHelper.RaisePropertyChanged(selectedContainer, AutomationElementIdentifiers.NameProperty, AutomationProperties.GetName(selectedContainer), newName);
        }


        /// <summary>
        /// handles focusing on the main item or container element whether its in a container or not.
        /// </summary>
        /// <param name="param"></param>
        public void FocusListViewItems(object param = null)
        {
            // A null param focuses index 0; an int picks that index; a MenuListFocus supplies both
            // the index and whether keyboard focus is taken.
            if (this.ContextModel is null)
            {
                return;
            }
            if (this.ListViewItems.Items.Count == 0)
            {
                // With no items yet, it retries once at Loaded priority and gives up if the list
                // is still empty then.
                _ = DispatcherHelper.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (this.ListViewItems.Items.Count > 0)
                    {
                        this.FocusListViewItems(param);
                    }
                }), System.Windows.Threading.DispatcherPriority.Loaded);
                return;
            }
            // Forces layout so that ScrollIntoView works against the current items.
            this.ListViewItems.UpdateLayout();
            int index = 0;
            bool setFocus = true;

            if (param is int intParam)
            {
                index = intParam;
            }
            else if (param is MenuListFocus listFocus)
            {
                index = listFocus.Index;
                setFocus = listFocus.SetFocus;
            }

            // An out-of-range index falls back to the first item; for example, index 10 with 5
            // items selects item 0.
            var currentItem = index >= 0 && index < ListViewItems.Items.Count ? ListViewItems.Items[index] : ListViewItems.Items[0];
            this.ListViewItems.ScrollIntoView(currentItem);
            // Focusing waits for Background priority so that scrolling can generate the container
            // first.
            _ = DispatcherHelper.Dispatcher.InvokeAsync(DelegatedFocusListViewItems, System.Windows.Threading.DispatcherPriority.Background);
            void DelegatedFocusListViewItems()
            {
                // The item is looked up again because the list may have changed before this
                // deferred call runs; if the item is gone, the container at 0 is used.
                var nonNullIndex = this.ListViewItems.Items.IndexOf(currentItem);
                var item = this.ListViewItems.ItemContainerGenerator.ContainerFromIndex(nonNullIndex == -1 ? 0 : nonNullIndex);
                if (item is ListBoxItem listItem && currentItem is AbstractBaseMenuItemViewModel viewModel)
                {
                    // The item's TTS string becomes the container's automation name. SelectedItem
                    // is set even when setFocus is false.
                    AutomationProperties.SetName(item, viewModel.GetTtsString());
                    if (setFocus)
                    {
                        listItem.Focus();
                        Keyboard.Focus(listItem);
                    }
                    this.ContextModel.SelectedItem = viewModel;
                }
            }
        }

        public void GoToTopOfList()
        {
            this.FocusListViewItems();
        }
        public void GoToBottomOfList()
        {
            // On an empty list this passes -1; the deferred retry in FocusListViewItems then falls
            // back to the first item once items appear.
            this.FocusListViewItems(this.ListViewItems.Items.Count - 1);
        }
        public int GetSelectedIndex()
        {
            return this.ListViewItems.SelectedIndex;
        }
        public DependencyObject GenerateContainerAtIndex(int index)
        {
            // ContainerFromIndex returns null when no container has been generated for that index.
            return this.ListViewItems.ItemContainerGenerator.ContainerFromIndex(index);
        }
        private int GetIndexOfNextItem(System.Collections.Generic.IEnumerable<AbstractBaseMenuItemViewModel> list)
        {
            // When nothing is selected, IndexOf gives -1, so the first match follows it. When
            // ContextModel is null the comparisons are false and 0 is returned.
            int? selectedIndex = this.ContextModel?.ListItems.IndexOf(this.ContextModel.SelectedItem);
            foreach (var item in list)
            {
                if (this.ContextModel?.ListItems.IndexOf(item) > selectedIndex)
                {
                    // Returns the position, among the matches, of the first match after the
                    // selection. For example, with Apple, Bob, Avocado and Bob selected, prefix
                    // "a" gives Avocado at position 1; with no later match it wraps to 0.
                    return list.ToList().IndexOf(item);
                }

            }
            return 0;
        }
        public void OnContainerSelected(object sender, RoutedEventArgs e)
        {
            // Resets a selected checkable container's automation name to the form given by
            // GetCheckableName with toggleValue false.
            var container = sender as ListBoxItem;
            var viewModel = container?.DataContext as CheckableMenuItemViewModel;
            if (viewModel != null)
            {
                AutomationProperties.SetName(container, viewModel.GetCheckableName(toggleValue: false));
            }
        }
    }
}
