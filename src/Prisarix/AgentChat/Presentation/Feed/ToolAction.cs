namespace Prisarix.AgentChat.Presentation.Feed;

/// <summary>
/// Действие инструмента (вызов инструмента, поиск или открытие страницы),
/// показанное в строках с состоянием.
/// </summary>
internal sealed class ToolAction {
    /// <summary>
    /// Both are required; State is shared with the row that updates it.
    /// </summary>
    public ToolAction(string text, ToolCallState state) {
        Guard.ThrowIf.Argument.IsNull(text);
        Guard.ThrowIf.Argument.IsNull(state);

        Text = text;
        State = state;
    }

    public string Text { get; }

    public ToolCallState State { get; }
}
