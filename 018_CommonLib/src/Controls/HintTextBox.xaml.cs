/*
 * User control that pairs a text box (tbxText) with a hint text block (tbHint), which is visible
 * only while the text box is empty. Its dependency properties expose the title, the hint, the text
 * and several text box options, and Text binds two-way by default. The hint is also copied into
 * the text box's automation help text, so it stays available to UI Automation clients.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;

namespace CommonLib.Controls;

public partial class HintTextBox : UserControl
{
    public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(nameof(Title), typeof(string), typeof(HintTextBox), new PropertyMetadata(string.Empty));

    public static readonly DependencyProperty HintProperty = DependencyProperty.Register(nameof(Hint), typeof(string), typeof(HintTextBox), new PropertyMetadata(string.Empty, OnHintTextChanged));

    /// <summary>
    /// Any change to Text, whether from code or a binding, re-checks hint visibility. Typing in
    /// tbxText does the same through its TextChanged handler.
    /// </summary>
    public static readonly DependencyProperty TextProperty = DependencyProperty.Register(nameof(Text), typeof(string), typeof(HintTextBox), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnTextChanged));

    public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(nameof(IsReadOnly), typeof(bool), typeof(HintTextBox), new PropertyMetadata(false));

    /// <summary>
    /// The defaults suit multi-line input: AcceptsReturn is true, wrapping is on and the vertical
    /// scroll bar is set to Auto.
    /// </summary>
    public static readonly DependencyProperty AcceptsReturnProperty = DependencyProperty.Register(nameof(AcceptsReturn), typeof(bool), typeof(HintTextBox), new PropertyMetadata(true));

    public static readonly DependencyProperty TextWrappingProperty = DependencyProperty.Register(nameof(TextWrapping), typeof(TextWrapping), typeof(HintTextBox), new PropertyMetadata(TextWrapping.Wrap));

    public static readonly DependencyProperty VerticalScrollBarVisibilityProperty = DependencyProperty.Register(nameof(VerticalScrollBarVisibility), typeof(ScrollBarVisibility), typeof(HintTextBox), new PropertyMetadata(ScrollBarVisibility.Auto));

    public string Hint
    {
        get { return (string)GetValue(HintProperty); }
        set { SetValue(HintProperty, value); }
    }

    public string Text
    {
        get { return (string)GetValue(TextProperty); }
        set { SetValue(TextProperty, value); }
    }

    public string Title
    {
        get { return (string)GetValue(TitleProperty); }
        set { SetValue(TitleProperty, value); }
    }

    public bool IsReadOnly
    {
        get { return (bool)GetValue(IsReadOnlyProperty); }
        set { SetValue(IsReadOnlyProperty, value); }
    }

    public bool AcceptsReturn
    {
        get { return (bool)GetValue(AcceptsReturnProperty); }
        set { SetValue(AcceptsReturnProperty, value); }
    }

    public TextWrapping TextWrapping
    {
        get { return (TextWrapping)GetValue(TextWrappingProperty); }
        set { SetValue(TextWrappingProperty, value); }
    }

    public ScrollBarVisibility VerticalScrollBarVisibility
    {
        get { return (ScrollBarVisibility)GetValue(VerticalScrollBarVisibilityProperty); }
        set { SetValue(VerticalScrollBarVisibilityProperty, value); }
    }

    public HintTextBox()
    {
        InitializeComponent();
        // Subscribing here keeps the hint in step with typing. The call after it sets the initial
        // visibility, since no text change has fired yet.
        tbxText.TextChanged += OnTextBoxTextChanged;
        OnTextChanged();
    }

    private static void OnHintTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // This guards the cast, because the static callback only receives the DependencyObject.
        if (d is not HintTextBox hintTextBox)
        {
            return;
        }

        // A null new value is stored as an empty string.
        AutomationProperties.SetHelpText(hintTextBox.tbxText, e.NewValue as string ?? string.Empty);
    }

    private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not HintTextBox hintTextBox)
        {
            return;
        }

        hintTextBox.OnTextChanged();
    }

    private void OnTextChanged()
    {
        // Visibility follows the inner text box's own text rather than the Text property.
        // Collapsed removes the hint from layout instead of only hiding it.
        tbHint.Visibility = string.IsNullOrEmpty(tbxText.Text) ? Visibility.Visible : Visibility.Collapsed;
    }

    private void OnTextBoxTextChanged(object sender, TextChangedEventArgs e)
    {
        OnTextChanged();
    }

}
