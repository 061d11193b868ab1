/*
 * Text box limited to braille and whitespace, filtered at two points: typed input with unsupported
 * characters is refused with a beep, and any other text change, such as a paste, is stripped
 * afterwards. CursorPosition mirrors SelectionStart in both directions so it can be bound. Copy,
 * cut and paste are replaced with versions that announce the action to screen readers. Handlers
 * and command bindings are attached on Loaded and removed on Unloaded, so a reload does not add
 * them twice.
 */
using System;
using System.Media;
using System.Windows;

using System.Windows.Controls;
using System.Windows.Input;
using CommonLib.Resources;
using CommonLib.Helpers;

namespace CommonLib.Views;

public class NativeBrailleTextBox:TextBox
{
    private readonly BrailleAndWhitespaceValidator _brailleValidator;
    public NativeBrailleTextBox()
    {
        Uid = "Native Braille Review text box";
        _brailleValidator = new BrailleAndWhitespaceValidator();
        Loaded += OnLoaded;
        Unloaded += OnUnloaded;
    }
    
    /// <summary>
    /// Binds two-way by default, so caret moves flow back to the bound source, and a value set from
    /// the source moves SelectionStart through CursorPosition_Changed.
    /// </summary>
    public static readonly DependencyProperty CursorPositionProperty = DependencyProperty.Register(
        "CursorPosition", typeof(int), typeof(NativeBrailleTextBox), new FrameworkPropertyMetadata(
            0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, CursorPosition_Changed));
    
    public int CursorPosition
    {
        get => (int) GetValue(CursorPositionProperty);
        set => SetValue(CursorPositionProperty, value);
    }
    
    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        PreviewTextInput += OnPreviewTextInput;
        TextChanged += OnTextChanged;
        SelectionChanged += OnSelectionChanged;
        
        CommandBindings.Add(CustomCommandBinding(ApplicationCommands.Copy, 
            () => CopyCommand_Execute(), 
            () => SelectionLength > 0));
        
        CommandBindings.Add(CustomCommandBinding(ApplicationCommands.Cut, 
            () => CutCommand_Execute(), 
            () => SelectionLength > 0 && IsReadOnly == false));
        
        CommandBindings.Add(CustomCommandBinding(ApplicationCommands.Paste, 
            () => PasteCommand_Execute(), 
            () => Clipboard.ContainsText() && IsReadOnly == false));
    }
    
    private void OnUnloaded(object sender, RoutedEventArgs e)
    {
        PreviewTextInput -= OnPreviewTextInput;
        TextChanged -= OnTextChanged;
        SelectionChanged -= OnSelectionChanged;
        // Clear removes every command binding on the control, not only the three added on load.
        CommandBindings.Clear();
    }
    
    static CommandBinding CustomCommandBinding(ICommand command, Action execute, Func<bool> canExecute)
    {
        return new CommandBinding(command,
            (sender, e) => execute(),
            (sender, e) => { e.CanExecute = canExecute(); });
    }

    private void OnSelectionChanged(object sender, RoutedEventArgs e)
    {
        this.CursorPosition = SelectionStart;
    }

    private void AnnounceToScreenReader(string message)
    {
        UIAutomationHelper.RaiseNotification(message,this,"Native Braille Review text box");
    }
    
    private void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
    {
        if (_brailleValidator.ContainsUnsupportedCharacters(e.Text))
        {
            TextBoxBeepOnInvalidEntry();
            e.Handled = true;
        }
    }
    
    private void OnTextChanged(object sender, TextChangedEventArgs e)
    {
        var textBox = (TextBox)e.Source;
        var t =  textBox.Text;

        if (_brailleValidator.ContainsUnsupportedCharacters(t))
        {
            TextBoxBeepOnInvalidEntry();

            var cursorPosition = textBox.CaretIndex;
            // Assigning Text raises TextChanged again, so this handler runs once more with the
            // stripped text.
            textBox.Text = _brailleValidator.RemoveUnsupportedCharacters(t);
            // For example, 12 characters with the caret at 9 and two characters removed give
            // lengthDiff 2 and a new caret of 7; if the caret was at 1, the result is negative and
            // the caret stays where the Text assignment put it.
            var lengthDiff = t.Length - textBox.Text.Length;
            if(cursorPosition - lengthDiff >= 0)
                textBox.CaretIndex = cursorPosition - lengthDiff;
        }
    }
    
    private static void CursorPosition_Changed(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
    {
        if (dependencyObject is NativeBrailleTextBox ntb)
        {
            // Setting SelectionStart fires SelectionChanged, which writes the same value back; WPF
            // raises no change callback for an equal value, so the loop stops there.
            ntb.SelectionStart = (int)e.NewValue;
        }
    }

    private static void TextBoxBeepOnInvalidEntry()
    {
        SystemSounds.Beep.Play();
    }
    
    private void CopyCommand_Execute()
    {
        Copy();

        var msg = CommonLib.Resources.strings.Copied;
        
        AnnounceToScreenReader(msg);
    }
    
    private void CutCommand_Execute()
    {
        Cut();

        var msg = CommonLib.Resources.strings.MovedToClipboard;
        
        AnnounceToScreenReader(msg);
    }
    
    private void PasteCommand_Execute()
    {
        Paste();

        var msg = CommonLib.Resources.strings.Pasted;
        
        AnnounceToScreenReader(msg);
    }
}
