using System;
using System.Threading.Tasks;

namespace Prisarix.AgentChat.Presentation.Settings;

/// <summary>
/// Represents an option in a list of choices.
/// </summary>
internal sealed class ChoiceOptionViewModel
{
    /// <summary>
    /// Represents an option in a list of choices.
    /// </summary>
    public ChoiceOptionViewModel(string label, bool isSelected, Func<Task> select,
                                    Action<Exception> onError)
    {
        Guard.ThrowIf.Argument.IsNull(label, nameof(label));
        Guard.ThrowIf.Argument.IsNull(select, nameof(select));
        Guard.ThrowIf.Argument.IsNull(onError, nameof(onError));

        Label = label;
        IsSelected = isSelected;
        // The option is always enabled; choosing the option already selected is left to the select
        // callback to ignore.
        SelectCommand = new AsyncCommand(select, static () => true, onError);
    }

    /// <summary>
    /// The option to display.
    /// </summary>
    public string Label { get; }

    /// <summary>
    /// Whether this is the selected option.
    /// </summary>
    public bool IsSelected { get; }

    /// <summary>
    /// Selects this option.
    /// </summary>
    public AsyncCommand SelectCommand { get; }
}
