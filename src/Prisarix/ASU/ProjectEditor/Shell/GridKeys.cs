/*
 * Marks Delete and the paste shortcuts as handled in a grid, so those keys never reach it to
 * change its rows.
 */
using System.Windows.Input;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>Гасит в сетке клавиши, которые иначе изменили бы её строки.</summary>
internal static class GridKeys
{
    public static void KeepRows(KeyEventArgs e)
    {
        Guard.ThrowIf.Argument.IsNull(e, nameof(e));
        if (e.Key is Key.Delete || IsPaste(e)) e.Handled = true;
    }

    private static bool IsPaste(KeyEventArgs e)
    {
        var modifiers = e.KeyboardDevice.Modifiers;
        // HasFlag also accepts extra modifiers, so Ctrl+Shift+V counts as a paste too.
        return e.Key is Key.V && modifiers.HasFlag(ModifierKeys.Control)
            || e.Key is Key.Insert && modifiers.HasFlag(ModifierKeys.Shift);
    }
}
