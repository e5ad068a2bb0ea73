using System;
using Prisarix.AgentChat.Answers;
using Prisarix.AgentChat.Compaction;
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Settings;

namespace Prisarix.AgentChat.Presentation;

/// <summary>
/// The context window indicator: how much of the context window the current conversation fills.
/// Nothing is shown while that is unknown, because showing "0 of 0" would be misleading rather than
/// informative. It lives for the whole window of the chat, like the picker and the input box.
/// </summary>
internal sealed class ContextViewModel: ViewModel
{
    private readonly AnswerRunner      _answers;
    private readonly ChatConfiguration _configuration;
    private          Conversation?     _conversation;
    private          bool              _isKnown;
    private          double            _share;
    private          bool              _isNearLimit;
    private          bool              _isFull;
    private          string            _percent     = "";
    private          string            _title       = "";
    private          string            _detail      = "";

    /// <summary>
    /// Creates the indicator over the services it watches.
    /// </summary>
    /// <param name="answers">The service which measures the conversation.</param>
    /// <param name="configuration">The configuration of the application.</param>
    internal ContextViewModel(AnswerRunner answers, ChatConfiguration configuration)
    {
        Guard.ThrowIf.Argument.IsNull(answers);
        Guard.ThrowIf.Argument.IsNull(configuration);
        _answers = answers;
        _configuration = configuration;
        configuration.Changed += OnConfigurationChanged;
    }

    /// <summary>
    /// Gets a value indicating whether there is a window size to show something other than 0%.
    /// </summary>
    public bool IsKnown
    {
        get => _isKnown;
        private set => SetProperty(ref _isKnown, value);
    }

    /// <summary>
    /// Gets how much of the window is filled, 0 to 1, for the bar behind the label.
    /// </summary>
    public double Share
    {
        get => _share;
        private set => SetProperty(ref _share, value);
    }

    /// <summary>
    /// Gets the percentage shown inline, without the sign.
    /// </summary>
    public string Percent
    {
        get => _percent;
        private set => SetProperty(ref _percent, value);
    }

    /// <summary>
    /// Gets the tooltip: what the percentage refers to.
    /// </summary>
    public string Title
    {
        get => _title;
        private set => SetProperty(ref _title, value);
    }

    /// <summary>
    /// Gets the tooltip line with the tokens and the point at which the conversation is compacted.
    /// </summary>
    public string Detail
    {
        get => _detail;
        private set => SetProperty(ref _detail, value);
    }

    /// <summary>
    /// Gets a value indicating whether the conversation has reached the size at which it is compacted,
    /// so the bar warns before the next answer does it.
    /// </summary>
    public bool IsNearLimit
    {
        get => _isNearLimit;
        private set => SetProperty(ref _isNearLimit, value);
    }

    /// <summary>
    /// Gets a value indicating whether the conversation has reached the size at which the next answer
    /// waits until it has been made shorter.
    /// </summary>
    public bool IsFull
    {
        get => _isFull;
        private set => SetProperty(ref _isFull, value);
    }

    /// <summary>
    /// Starts watching the journal of a conversation and measures the one which is already in it.
    /// </summary>
    /// <param name="conversation">The conversation being watched, or <see langword="null"/> to stop.</param>
    internal void Watch(Conversation? conversation)
    {
        // The old conversation is unsubscribed first, so appends to it no longer update the
        // indicator after a switch.
        if (_conversation != null) _conversation.EntryAppended -= OnEntryAppended;
        _conversation = conversation;
        if (conversation != null) conversation.EntryAppended += OnEntryAppended;
        Measure();
    }

    /// <inheritdoc />
    protected override void FreeManagedResources()
    {
        _configuration.Changed -= OnConfigurationChanged;
        if (_conversation != null) _conversation.EntryAppended -= OnEntryAppended;
    }

    /// <summary>
    /// Measures the current conversation against its model and the compaction points.
    /// </summary>
    private void Measure() => Update(_conversation == null ? null : _answers.MeasureContext(_conversation), _configuration.Current.Compaction);

    /// <summary>
    /// Shows a fill, or — without one — replaces whatever was there with nothing, so a value left over
    /// from a conversation or a model which has gone cannot be mistaken for one which has not been
    /// measured yet.
    /// </summary>
    private void Update(ContextFill? fill, CompactionOptions compaction)
    {
        if (fill == null)
        {
            IsKnown = false;
            Share = 0;
            // The texts are emptied along with the flags, so a tooltip from the previous
            // conversation or model cannot stay showing.
            Percent = Detail = Title = "";
            IsNearLimit = false;
            IsFull = false;
            return;
        }
        // With a known fill the window is taken to be greater than zero; the percentage is not
        // capped, so 150,000 tokens in a 100,000 window read 150.
        int percent = Round(100.0 * fill.Tokens / fill.Window);
        IsKnown = true;
        // The bar is capped at 1, so an overfull window fills the bar without overflowing it,
        // while the label still shows the real percentage.
        Share = Math.Min(1, (double)fill.Tokens / fill.Window);
        Percent = Format(Strings.ContextPercent, percent);
        Title = Format(Strings.ContextTitle, percent);
        Detail = Format(Strings.ContextDetail, FormatTokens(fill.Tokens), FormatTokens(fill.Window), Round(100.0 * compaction.PrepareShare));
        // Both thresholds are shares of the window, so with a window of 100,000 and a PrepareShare
        // of 0.8 the bar warns from 80,000 tokens.
        IsNearLimit = fill.Tokens >= compaction.PrepareShare * fill.Window;
        IsFull = fill.Tokens >= compaction.WaitShare * fill.Window;
    }

    /// <summary>
    /// Gets a number of tokens in a form which is short in the language of the application.
    /// </summary>
    private static string FormatTokens(int tokens)
    {
        if (tokens < 1_000) return tokens.ToString(System.Globalization.CultureInfo.CurrentCulture);
        // Thousands are rounded before the switch to millions, so 999,600 tokens become 1,000
        // thousands and are shown in millions, not as "1000k".
        int thousands = Round(tokens / 1_000.0);
        return thousands < 1_000 ? Format(Strings.TokensThousands, thousands) : Format(Strings.TokensMillions, tokens / 1_000_000.0);
    }

    /// <summary>
    /// Rounds to the whole, halves away from zero.
    /// </summary>
    private static int Round(double value) => (int)Math.Round(value, MidpointRounding.AwayFromZero);

    /// <summary>
    /// Shows a value in the culture of the application.
    /// </summary>
    private static string Format(string format, params object[] arguments)
        => string.Format(System.Globalization.CultureInfo.CurrentCulture, format, arguments);

    /// <summary>
    /// Measures the conversation after the journal of it grew — the point at which its fill changes —
    /// and after the window size, the compaction points or the selected model changed.
    /// </summary>
    private void OnEntryAppended(object? _, JournalEntryEventArgs __) => Measure();
    /// <summary>
    /// Both the configuration and the conversation can change the fill, so both measure again.
    /// </summary>
    private void OnConfigurationChanged(object? _, EventArgs __) => Measure();
}
