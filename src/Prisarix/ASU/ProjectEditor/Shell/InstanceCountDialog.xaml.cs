/*
 * Code-behind of a dialog that asks for a count in a numeric box that accepts only digits. Both
 * typed and pasted text are filtered. On load, the inner text box gets focus with its content
 * selected, so the user can overwrite it at once. OK closes the dialog with a true result only
 * after the box commits its input.
 */
using Prisarix.Xceed.Wpf.Toolkit.NumericUpDown.Implementation;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>The count editor: an <see cref="IntegerUpDown"/> with digits only.</summary>
public sealed partial class InstanceCountDialog
{
    public InstanceCountDialog()
    {
        InitializeComponent();
        DataObject.AddPastingHandler(CountEditor, OnCountPasting);
        Loaded += (_, _) => FocusCount();
    }

    /// <summary>1 for an empty box.</summary>
    public int Count => (int)(CountEditor.Value ?? 1);

    private void OnOk(object _, RoutedEventArgs __)
    {
        if (CountEditor.CommitInput())
            DialogResult = true;
    }

    private void OnCountPreviewTextInput(object _, TextCompositionEventArgs e) =>
        e.Handled = !IsDigits(e.Text);

    private static void OnCountPasting(object _, DataObjectPastingEventArgs e)
    {
        if (e.DataObject.GetData(DataFormats.UnicodeText) is not string text || !IsDigits(text))
            e.CancelCommand();
    }

    /// <summary>The already open box focused, no click needed.</summary>
    private void FocusCount()
    {
        if (CountEditor.Template?.FindName("PART_TextBox", CountEditor) is not TextBox box)
            return;
        box.Focus();
        box.SelectAll();
    }

    /// <summary>
    /// Needs at least one character, and every character must be ASCII 0-9: "42" passes, while ""
    /// and "-3" fail.
    /// </summary>
    private static bool IsDigits(string text) =>
        !string.IsNullOrEmpty(text) && text.All(character => character is >= '0' and <= '9');
}
