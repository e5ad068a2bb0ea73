/*
 * Accumulates token usage across usage entries and formats it into a display text.
 */
using System.Globalization;
using Prisarix.AgentChat.Conversations;


namespace Prisarix.AgentChat.Presentation.Feed;


internal sealed class UsageViewModel : FeedItemViewModel
{
    private int _inputTokens;
    private int _outputTokens;
    private string _text = "";


    internal UsageViewModel(int answer)
    {
        Answer = answer;
    }


    public string Text
    {
        get => _text;
        private set => SetProperty(ref _text, value);
    }


    internal int Answer { get; }


    internal void Add(UsageEntry entry)
    {
        Guard.ThrowIf.Argument.IsNull(entry);

        // Totals grow with each entry, while the model shown is that of the latest entry: entries
        // of 100/20 and 50/10 tokens show 150 input and 30 output.
        _inputTokens += entry.Usage.TotalInputTokens;
        _outputTokens += entry.Usage.OutputTokens;
        Text = string.Format(CultureInfo.CurrentCulture, Strings.Usage, entry.Model.Model, _inputTokens, _outputTokens);
    }
}
