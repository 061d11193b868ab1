using CommonLib.Resources;
using CommonLib.Utils;
using CommonLib.ViewModels;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace CommonLib.Views
{
    public abstract class AbstractExpressionEditor : NativeBrailleDialog
    {
        protected BaseContextMenu _contextMenu;

        public AbstractExpressionEditor()
        {
            Unloaded += OnUnloaded;
            _contextMenu = new BaseContextMenu();
            DataContextChanged += OnDataContextChanged;
            // Must follow the base constructor, because NativeBrlTextBox only exists once it has loaded the markup.
            this.ConfigureNativeBrlDialogSettings();
        }

        /// <summary>
        /// This is null when DataContext is missing or of another type, and the handlers return
        /// early or use null-conditional calls in that case.
        /// </summary>
        protected virtual ExpressionEditorViewModel _dataContext => DataContext as ExpressionEditorViewModel;

        private void ConfigureNativeBrlDialogSettings()
        {
            Height = 120;
            Width = 600;
            this.NativeBrlTextBox.Padding = new Thickness(10);
            this.NativeBrlTextBox.Margin = new Thickness(5, 5, 5, 35);
            this.NativeBrlTextBox.FontSize = 20;
            // The font comes from the assembly's Assets folder through a pack URI, and the part
            // after # names the family inside it.
            this.NativeBrlTextBox.FontFamily = new FontFamily(new System.Uri(@"pack://application:,,,/CommonLib;component/Assets/"), "#Numeric_Space");
        }

        protected override void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (_dataContext == null) return;
            NativeBrlTextBox.Focus();
            // Setting the cursor to the content length places it after the last character.
            _dataContext.CursorPosition = _dataContext.NativeBrailleContent.Length;
            // This subscription is paired with the removal in OnUnloaded, so each load adds one
            // handler.
            KeyUp += OnKeyUp;
        }

        protected virtual void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (_dataContext == null) return;
            _dataContext.CursorPosition = 0;
            KeyUp -= OnKeyUp;
        }

        protected virtual void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (_dataContext == null) return;
            SetContextMenu();
        }

        protected virtual void SetContextMenu()
        {
            ContextMenu = _contextMenu;
            NativeBrlTextBox.ContextMenu = _contextMenu;
        }

        protected void BrowseInsertSymbolAtCursor()
        {
            _dataContext?.BrowseInsertSymbol(NativeBrlTextBox.SelectionStart);
        }

        protected virtual void OnKeyUp(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.I when Keyboard.Modifiers == ModifierKeys.Control:
                    BrowseInsertSymbolAtCursor();
                    break;
                case Key.M when Keyboard.Modifiers == ModifierKeys.Control:
                    if (_contextMenu is not null)
                    {
                        ContextMenuUtil.OpenContextMenuOnItem(_contextMenu, strings.InsertSymbol);
                    }

                    break;
            }
        }
    }
}
