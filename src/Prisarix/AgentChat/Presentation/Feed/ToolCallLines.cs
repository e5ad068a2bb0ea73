/*
 * Shows each tool call as its own row in the feed collection it is given, appending one
 * ToolCallViewModel per tool use.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.AgentChat.Conversations;


namespace Prisarix.AgentChat.Presentation.Feed;


/// <summary>
///     Rows of individually displayed <see cref="ToolCallViewModel" />.
/// </summary>
internal sealed class ToolCallLines : IToolCallRows
{
    private readonly ObservableCollection<FeedItemViewModel> _items;


    public ToolCallLines(ObservableCollection<FeedItemViewModel> items)
    {
        Guard.ThrowIf.Argument.IsNull(items);

        _items = items;
    }


    public void Add(ToolUse toolUse)
    {
        Guard.ThrowIf.Argument.IsNull(toolUse);

        _items.Add(new ToolCallViewModel(toolUse));
    }


    public void Complete(ToolResultEntry entry)
    {
        Guard.ThrowIf.Argument.IsNull(entry);

        var calls = _items.OfType<ToolCallViewModel>();
        // Searches every tool call row in the feed; a result whose id matches no row is ignored.
        var call = ToolResultMatch.FindCall(calls, entry.ToolUseId, static row => row.ToolUseId, static row => row.State);

        call?.Complete(entry.IsError, entry.Content);
    }


    public void MarkRunningNotRun()
    {
        // Only rows still running are switched to not run, so finished rows keep their result and
        // state.
        var running = _items.OfType<ToolCallViewModel>().Where(static call => call.State.IsRunning);

        foreach (var call in running)
        {
            call.MarkNotRun();
        }
    }
}
