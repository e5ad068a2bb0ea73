using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Prisarix.Xceed.Wpf.Toolkit.NumericUpDown.Implementation;

/// <summary>
/// An editor of a whole number: a text box (the template part <see cref="TextBoxPart"/>) whose text becomes
/// <see cref="Value"/> when the input is committed, and which shows <see cref="Value"/> whenever it changes.
/// </summary>
public class IntegerUpDown : Control
{
    /// <summary>The name of the text box in the template.</summary>
    public const string TextBoxPart = "PART_TextBox";

    /// <summary>The number held; null for an empty box. Bound two-way by default.</summary>
    public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
        nameof(Value), typeof(int?), typeof(IntegerUpDown),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

    private TextBox? _textBox;

    static IntegerUpDown()
    {
        // No theme dictionary ships with the control, so its default look is a single text box made here;
        // a style may still give it another template with a text box under the same part name.
        var template = new ControlTemplate(typeof(IntegerUpDown))
        {
            VisualTree = new FrameworkElementFactory(typeof(TextBox), TextBoxPart)
        };
        // A sealed template is free of its dispatcher, as a property's default value must be.
        template.Seal();
        TemplateProperty.OverrideMetadata(typeof(IntegerUpDown), new FrameworkPropertyMetadata(template));
        // The inner text box takes the focus, not the control around it.
        FocusableProperty.OverrideMetadata(typeof(IntegerUpDown), new FrameworkPropertyMetadata(false));
    }

    /// <summary>The number held; null for an empty box.</summary>
    public int? Value
    {
        get => (int?)GetValue(ValueProperty);
        set => SetValue(ValueProperty, value);
    }

    /// <inheritdoc />
    public override void OnApplyTemplate()
    {
        if (_textBox != null)
        {
            _textBox.LostKeyboardFocus -= OnTextBoxLostFocus;
            _textBox.KeyDown -= OnTextBoxKeyDown;
        }

        base.OnApplyTemplate();

        _textBox = GetTemplateChild(TextBoxPart) as TextBox;
        if (_textBox == null)
            return;

        _textBox.LostKeyboardFocus += OnTextBoxLostFocus;
        _textBox.KeyDown += OnTextBoxKeyDown;
        ShowValue();
    }

    /// <summary>
    /// Makes the typed text the <see cref="Value"/>: an empty box gives null, a whole number gives that number.
    /// Any other text is left in the box and <see cref="Value"/> stays as it was.
    /// </summary>
    /// <returns>false when the text is not a whole number; true otherwise, also before the template is applied.</returns>
    public bool CommitInput()
    {
        if (_textBox == null)
            return true;

        var text = _textBox.Text.Trim();
        if (text.Length == 0)
        {
            Value = null;
            return true;
        }

        if (!int.TryParse(text, NumberStyles.Integer, CultureInfo.CurrentCulture, out var value))
            return false;

        Value = value;
        // The box shows the number as held, e.g. "007" becomes "7"; Value may not have changed, so it is redrawn here.
        ShowValue();
        return true;
    }

    private static void OnValueChanged(DependencyObject owner, DependencyPropertyChangedEventArgs _) =>
        ((IntegerUpDown)owner).ShowValue();

    /// <summary>Writes <see cref="Value"/> into the box, the empty text for null.</summary>
    private void ShowValue()
    {
        if (_textBox == null)
            return;

        _textBox.Text = Value?.ToString(CultureInfo.CurrentCulture) ?? string.Empty;
    }

    private void OnTextBoxLostFocus(object sender, KeyboardFocusChangedEventArgs e) => CommitInput();

    private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
    {
        // Enter commits without being handled, so a default button of the window still sees it.
        if (e.Key == Key.Enter)
            CommitInput();
    }
}
