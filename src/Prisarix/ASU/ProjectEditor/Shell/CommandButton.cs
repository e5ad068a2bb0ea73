/*
 * Holds a ribbon bar button's label and its command, both set once in the constructor and
 * read-only afterwards.
 */
using System.Windows.Input;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// Кнопка команды панели ленты.
public sealed class CommandButton
{
    /// <summary>
    /// The label supplies the button's text, tooltip and icon, and the command is what the button
    /// runs.
    /// </summary>
    public CommandButton(BarLabel label, ICommand command)
    {
        Guard.ThrowIf.Argument.IsNull(label);
        Guard.ThrowIf.Argument.IsNull(command);
        Label = label;
        Command = command;
    }

    /// Подпись.
    public BarLabel Label { get; }

    /// Команда кнопки.
    public ICommand Command { get; }
}
