using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using BrailleReaderLib.Helpers;

namespace BrailleReaderLib.Views
{
    /// <summary>
    /// TextBox component that features special handling for surrogate pairs.
    /// See the caret-index extensions for further description.
    /// </summary>
    public class NativeBrailleTextBox : TextBox
    {
        /// <summary>
        /// The cursor position dependency property.
        /// </summary>
        public static readonly DependencyProperty CursorPositionProperty = 
            DependencyProperty.Register(nameof(CursorPosition), typeof(int), typeof(NativeBrailleTextBox),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, CursorPositionChanged));

        /// <summary>
        /// Each box has its own validator. Typed input and changed text are checked by the same
        /// rules.
        /// </summary>
        private readonly BrailleAndWhitespaceValidator characterRestrictionValidator;

        private bool hasRemovedUnsupportedCharacters;

        /// <summary>
        /// Initializes a new instance of the <see cref="NativeBrailleTextBox" /> class.
        /// </summary>
        public NativeBrailleTextBox()
        {
            Uid = "BP_NativeBraiulleTextBox"; // Lets accessibility tooling identify this component
            this.characterRestrictionValidator = new BrailleAndWhitespaceValidator();
            this.Loaded += this.Window_Loaded;
            this.Unloaded += this.Window_Unloaded;
        }

        /// <summary>
        /// Gets or sets the cursor position.
        /// </summary>
        /// <value>
        /// The cursor position.
        /// </value>
        public int CursorPosition
        {
            get
            {
                return (int)this.GetValue(CursorPositionProperty);
            }

            set
            {
                this.SetValue(CursorPositionProperty, value);
            }
        }

        public bool HasRemovedUnsupportedCharacters
        {
            get
            {
                return this.hasRemovedUnsupportedCharacters;
            }
            set
            {
                this.hasRemovedUnsupportedCharacters = value;
            }
        }


        /// <summary>
        /// Handles the Loaded event of the control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.PreviewTextInput += this.OnPreviewTextInput;
            this.TextChanged += this.OnTextChanged;
            // Window_Unloaded clears these bindings, so a Loaded that follows Unloaded adds each
            // one only once.
            this.CommandBindings.Add(CreateCommandBinding(
                ApplicationCommands.Copy,
                () => CopyWithNotification(),
                () => this.CanCopy()));
            
            this.CommandBindings.Add(CreateCommandBinding(
                ApplicationCommands.Cut,
                () => CutWithNotification(),
                () => this.CanCut()));
            
            this.CommandBindings.Add(CreateCommandBinding(
                ApplicationCommands.Paste,
                () => PasteWithNotification(),
                () => this.CanPaste()));
        }
        
        /// <summary>
        ///     Handles the Unloaded event of the window control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            this.PreviewTextInput -= this.OnPreviewTextInput;
            this.TextChanged -= this.OnTextChanged;
            // Clear removes every instance binding on this box, including any added from outside.
            this.CommandBindings.Clear();
        }

        // Helper to create command bindings
        private static CommandBinding CreateCommandBinding(ICommand command, Action execute, Func<bool> canExecute)
        {
            // canExecute runs on every CanExecute query, so the Can* methods always reflect the
            // current selection and clipboard.
            return new CommandBinding(
                command,
                (s, e) => execute(),
                (s, e) => e.CanExecute = canExecute());
        }
        
        private void RaiseUAAutomationEvent(string notification)
        {
            UIAutomationHelper.RaiseNotification(notification, this, "BrailleTextBox");
        }
        
        /// <summary>
        /// Called when preview text input.
        /// Determines if the character should be accepted and not block the input.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="TextCompositionEventArgs"/> instance containing the event data.</param>
        private void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // e.Text can hold several characters when input arrives by composition. If any one of
            // them is unsupported, the whole input is rejected.
            if (this.characterRestrictionValidator.ContainsUnsupportedCharacters(e.Text))
            {
                PlayInvalidCharacterTone();
                e.Handled = true;   // If this event is not handled the new character will be inserted
            }
        }

        /// <summary>
        ///     Removes unsupported characters from the text when it changes.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="TextChangedEventArgs" /> instance containing the event data.</param>
        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // This handler catches text that does not pass through PreviewTextInput, such as
            // pasted or programmatically set text. Setting Text below raises TextChanged again,
            // and that nested call ends only if RemoveUnsupportedCharacters returns text the check
            // accepts.
            var textBox = (TextBox)e.Source;
            string originalText = textBox.Text;
            if (this.characterRestrictionValidator.ContainsUnsupportedCharacters(originalText))
            {
                PlayInvalidCharacterTone();
                this.HasRemovedUnsupportedCharacters = true;
                int originalCaretPosition = textBox.CaretIndex;
                textBox.Text = this.characterRestrictionValidator.RemoveUnsupportedCharacters(originalText);
                // For example, 10 characters with the caret at 6 that shrink to 8 characters put
                // the caret at 4. If the result would be negative, the caret is not set here.
                int numberOfCharactersRemoved = originalText.Length - textBox.Text.Length;

                // Ensure the caret position stays constant, by re-calculating it based on what's been removed.
                if (originalCaretPosition - numberOfCharactersRemoved >= 0)
                {
                    textBox.CaretIndex = originalCaretPosition - numberOfCharactersRemoved;
                }
            }
            this.HasRemovedUnsupportedCharacters = false;
        }

        /// <summary>
        /// The sync runs one way only: setting CursorPosition moves the caret, but moving the caret
        /// never writes back. BindsTwoWayByDefault only changes the default binding mode.
        /// </summary>
        private static void CursorPositionChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is NativeBrailleTextBox textBox)
            {
                textBox.SelectionStart = (int)args.NewValue;
            }
        }

        private static void PlayInvalidCharacterTone()
        {
            System.Media.SystemSounds.Beep.Play();
        }
        
        private void CopyWithNotification()
        {
            Copy();
            // The announcement follows the clipboard operation, so it is not raised if Copy
            // throws.
            this.RaiseUAAutomationEvent(BrailleReaderLib.Resources.Strings.Strings.Copy);
        }

        /// <summary>
        /// With nothing selected the command is disabled, so Ctrl+C never announces a copy that did
        /// nothing.
        /// </summary>
        private bool CanCopy()
            => this.SelectionLength > 0;

        private void CutWithNotification()
        {
            Cut();
            this.RaiseUAAutomationEvent(BrailleReaderLib.Resources.Strings.Strings.Cut);
        }

        /// <summary>
        /// Cut changes the text, so it is disabled on a read-only box.
        /// </summary>
        private bool CanCut()
            => this.SelectionLength > 0 && !this.IsReadOnly;

        private void PasteWithNotification()
        {
            Paste();
            this.RaiseUAAutomationEvent(BrailleReaderLib.Resources.Strings.Strings.Paste);
        }

        /// <summary>
        /// Only text content enables paste. The pasted text is filtered by OnTextChanged, not by
        /// OnPreviewTextInput.
        /// </summary>
        private bool CanPaste()
            => Clipboard.ContainsText() && !this.IsReadOnly;
    }
}
