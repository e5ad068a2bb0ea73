/*
 * Tracks a batch of tool calls shown as one feed item and summarizes their progress. Add, Complete
 * and MarkNotRun each replace the immutable call list and then call OnCallsChanged, which
 * recomputes the combined State and the merged Actions and raises change notifications.
 */
using System;
using System.Collections.Immutable;
using System.Globalization;
using System.Linq;
using Prisarix.AgentChat.Conversations;


namespace Prisarix.AgentChat.Presentation.Feed;


internal sealed class ToolCallState
{
    /// <summary>
    /// The weight ranks states for Combine: Running outranks Failed, which outranks NotRun, which
    /// outranks Succeeded. Only these four instances exist, so == compares references.
    /// </summary>
    public static readonly ToolCallState Succeeded = new(() => Strings.ToolSucceeded, 0);
    public static readonly ToolCallState NotRun = new(() => Strings.ToolNotRun, 1);
    public static readonly ToolCallState Failed = new(() => Strings.ToolFailed, 2);
    public static readonly ToolCallState Running = new(() => Strings.ToolRunning, 3);

    /// <summary>
    /// This is invoked on every read of Text, so the text is whatever Strings returns at that
    /// moment.
    /// </summary>
    private readonly Func<string> _text;
    private readonly int _weight;


    private ToolCallState(Func<string> text, int weight)
    {
        _text = text;
        _weight = weight;
    }


    public string Text => _text();


    public bool IsRunning => this == Running;


    public bool IsSucceeded => this == Succeeded;


    public bool IsFailed => this == Failed;


    public bool IsNotRun => this == NotRun;


    public static ToolCallState Combine(ImmutableArray<ToolCallState> states)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(!states.IsDefault, nameof(states));

        // Keeps the highest-weight state, seeded with Succeeded: {Succeeded, Failed, Running}
        // gives Running, {Succeeded, NotRun} gives NotRun, and an empty array gives Succeeded.
        return states.Aggregate(Succeeded, (combined, state) => state._weight > combined._weight ? state : combined);
    }
}


internal sealed class ToolCallGroupViewModel : FeedItemViewModel
{
    private ImmutableArray<GroupedCall> _calls = ImmutableArray<GroupedCall>.Empty;


    public string Title => string.Format(CultureInfo.CurrentCulture, Strings.ToolGroupTitle, _calls.Length);


    public ToolCallState State { get; private set; } = ToolCallState.Succeeded;


    /// <summary>
    /// Title of the earliest still-running call, or an empty string once none runs.
    /// </summary>
    public string CurrentAction => _calls.FirstOrDefault(static call => call.State == ToolCallState.Running)?.Title ?? "";


    public ImmutableArray<ToolAction> Actions { get; private set; } = ImmutableArray<ToolAction>.Empty;


    internal void Add(ToolUse toolUse)
    {
        Guard.ThrowIf.Argument.IsNull(toolUse);

        _calls = _calls.Add(new GroupedCall(toolUse.Id, TitleOf(toolUse), ToolCallState.Running));
        OnCallsChanged();
    }


    internal bool Owns(string toolUseId)
    {
        Guard.ThrowIf.Argument.IsNull(toolUseId);

        return _calls.Any(call => string.Equals(call.Id, toolUseId, StringComparison.Ordinal));
    }


    internal void Complete(string toolUseId, bool isError)
    {
        Guard.ThrowIf.Argument.IsNull(toolUseId);

        // Prefers the running call with this id and otherwise the last call with it, so a repeated
        // id settles the open call first; an id the group lacks throws.
        var call = ToolResultMatch.FindCall(_calls, toolUseId, candidate => candidate.Id, candidate => candidate.State)
                   ?? throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "The group has no call '{0}'.", toolUseId));
        _calls = _calls.Replace(call, call with { State = isError ? ToolCallState.Failed : ToolCallState.Succeeded });
        OnCallsChanged();
    }


    internal void MarkNotRun()
    {
        _calls = _calls.Select(call => call.State != ToolCallState.Running ? call : call with { State = ToolCallState.NotRun }).ToImmutableArray();
        OnCallsChanged();
    }


    private static string TitleOf(ToolUse toolUse)
    {
        if (toolUse.Title.Length > 0)
        {
            return toolUse.Title;
        }

        return ChatToolTexts.FindTitle(toolUse.Name) ?? toolUse.Name;
    }


    /// <summary>
    /// Collapses adjacent calls with equal title and state into one action. For [Read/Succeeded,
    /// Read/Succeeded, Write/Running], the run closes at index 2 with count 2, giving a
    /// ToolActionRepeated text for Read and 2, then at index 3 with count 1, giving plain Write.
    /// Equal titles that are not adjacent stay separate, and an empty list gives no actions.
    /// </summary>
    private static ImmutableArray<ToolAction> Merge(ImmutableArray<GroupedCall> calls)
    {
        var actions = ImmutableArray.CreateBuilder<ToolAction>();
        var start = 0;

        for (var index = 1; index <= calls.Length; index++)
        {
            // The loop runs one past the end so that index == Length closes the final run.
            var differs = index >= calls.Length || calls[index].Title != calls[start].Title || calls[index].State != calls[start].State;

            if (!differs)
            {
                continue;
            }

            var count = index - start;
            var title = count == 1
                            ? calls[start].Title
                            : string.Format(CultureInfo.CurrentCulture, Strings.ToolActionRepeated, calls[start].Title, count);

            actions.Add(new ToolAction(title, calls[start].State));
            start = index;
        }

        return actions.ToImmutable();
    }


    private void OnCallsChanged()
    {
        State = ToolCallState.Combine(_calls.Select(static call => call.State).ToImmutableArray());
        Actions = Merge(_calls);
        OnPropertyChanged(nameof(Title));
        OnPropertyChanged(nameof(CurrentAction));
        OnPropertyChanged(nameof(State));
        OnPropertyChanged(nameof(Actions));
    }


    private sealed record GroupedCall(string Id, string Title, ToolCallState State);
}
