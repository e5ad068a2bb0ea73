/*
 * Keeps messages in two ordered queues beside the displayed rows: _waiting holds messages not yet
 * sent, and _taken holds messages handed to a pending answer but not yet delivered. TakeForAnswer
 * moves all waiting messages to taken, Delivered then drops them oldest first, TakeLast pulls back
 * only the newest waiting one, and TakeAll empties both. Each row stays visible until its message
 * is delivered or taken back.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Presentation.Feed;


namespace Prisarix.AgentChat.Presentation;


/// <summary>
///     Owns the user messages that are waiting above the input and builds for sending.
/// </summary>
internal sealed class WaitingMessagesViewModel : ViewModel
{
    private readonly ObservableCollection<QuestionViewModel> _rows = new();
    private readonly List<WaitingMessage> _taken = new();
    private readonly List<WaitingMessage> _waiting = new();


    internal WaitingMessagesViewModel()
    {
        Items = new ReadOnlyObservableCollection<QuestionViewModel>(_rows);
    }


    public ReadOnlyObservableCollection<QuestionViewModel> Items { get; }


    public bool HasItems => _rows.Count > 0;


    /// <summary>
    /// Taken messages are already sent, so only waiting ones can be taken back.
    /// </summary>
    public bool CanTakeLast => _waiting.Count > 0;


    protected override void FreeManagedResources()
    {
        foreach (var row in _rows)
        {
            row.Dispose();
        }

        _rows.Clear();
    }


    internal void Add(Question message)
    {
        Guard.ThrowIf.Argument.IsNull(message);

        var row = QuestionViewModel.From(message.Text, message.Attachments);

        _rows.Add(row);
        _waiting.Add(new WaitingMessage(message, row));
        OnChanged();
    }


    internal Question? TakeLast()
    {
        if (_waiting.Count == 0)
        {
            return null;
        }

        var item = _waiting[^1];

        _waiting.RemoveAt(_waiting.Count - 1);
        RemoveRow(item);
        OnChanged();

        return item.Message;
    }


    /// <summary>
    ///     Transfers the waiting messages to the request that is waiting for its answer.
    /// </summary>
    internal ImmutableArray<Question> TakeForAnswer()
    {
        var messages = _waiting.Select(static item => item.Message).ToImmutableArray();

        // Rows stay visible here; they are removed one by one as Delivered is called.
        _taken.AddRange(_waiting);
        _waiting.Clear();
        OnChanged();

        return messages;
    }


    /// <summary>
    ///     Removes the message that the model fetched. The messages arrive in sending order.
    /// </summary>
    internal void Delivered()
    {
        // A call with nothing taken is ignored.
        if (_taken.Count == 0)
        {
            return;
        }

        var item = _taken[0];

        _taken.RemoveAt(0);
        RemoveRow(item);
        OnChanged();
    }


    internal ImmutableArray<Question> TakeAll()
    {
        // Taken messages come first, keeping the order in which they were added.
        var items = _taken.Concat(_waiting).ToImmutableArray();

        _taken.Clear();
        _waiting.Clear();

        foreach (var item in items)
        {
            RemoveRow(item);
        }

        OnChanged();

        return items.Select(static item => item.Message).ToImmutableArray();
    }


    private void RemoveRow(WaitingMessage item)
    {
        // Disposes only a row still in the list, so a row already removed and disposed by
        // FreeManagedResources is not disposed twice.
        if (_rows.Remove(item.Row))
        {
            item.Row.Dispose();
        }
    }


    private void OnChanged()
    {
        OnPropertyChanged(nameof(HasItems));
        OnPropertyChanged(nameof(CanTakeLast));
    }


    private sealed record WaitingMessage(Question Message, QuestionViewModel Row);
}
