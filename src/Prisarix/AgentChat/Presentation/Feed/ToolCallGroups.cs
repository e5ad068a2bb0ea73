/*
 * Collects tool calls into group rows inside the shared feed list. A new call joins the last group
 * unless some other row came after it, a result completes the matching call, and calls still
 * running after the journal is replayed are marked as not run.
 */
using System.Collections.ObjectModel;
using System.Linq;

using Prisarix.AgentChat.Conversations;

namespace Prisarix.AgentChat.Presentation.Feed;

/// <summary>
/// Вызовы инструментов группами: подряд идущий блок вызовов между двумя
/// пояснениями — одна строка. Копит состояние; журнал этого не видит.
/// </summary>
internal sealed class ToolCallGroups : IToolCallRows {
    private readonly ObservableCollection<FeedItemViewModel> _items;

    public ToolCallGroups(ObservableCollection<FeedItemViewModel> items) {
        Guard.ThrowIf.Argument.IsNull(items);

        _items = items;
    }

    public void Add(ToolUse toolUse) {
        Guard.ThrowIf.Argument.IsNull(toolUse);

        // Thinking and usage rows are skipped when looking back, so calls separated only by them
        // stay in one group; an empty list or any other last row, such as a question or answer
        // text, starts a new group.
        var group = _items.LastOrDefault(item => item is not ThinkingViewModel and not UsageViewModel) as ToolCallGroupViewModel;
        if (group is null) {
            group = new();
            _items.Add(group);
        }
        group.Add(toolUse);
    }

    public void Complete(ToolResultEntry entry) {
        Guard.ThrowIf.Argument.IsNull(entry);

        // The newest group owning the call id is completed; a result with no matching call is
        // ignored.
        _items.OfType<ToolCallGroupViewModel>().LastOrDefault(group => group.Owns(entry.ToolUseId))
            ?.Complete(entry.ToolUseId, entry.IsError);
    }

    public void MarkRunningNotRun() {
        foreach (ToolCallGroupViewModel group in _items.OfType<ToolCallGroupViewModel>().Where(group => group.State.IsRunning)) {
            group.MarkNotRun();
        }
    }
}
