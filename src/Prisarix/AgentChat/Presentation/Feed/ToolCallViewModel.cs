/*
 * Holds one tool call's name, input and outcome for display; it starts Running with an empty
 * result until Complete or MarkNotRun settles it.
 */
using Prisarix.AgentChat.Conversations;


namespace Prisarix.AgentChat.Presentation.Feed;


internal sealed class ToolCallViewModel : FeedItemViewModel
{
    private ToolCallState _state = ToolCallState.Running;
    private string _result = "";


    internal ToolCallViewModel(ToolUse toolUse)
    {
        Guard.ThrowIf.Argument.IsNull(toolUse);

        ToolUseId = toolUse.Id;
        Name = toolUse.Name;
        Arguments = toolUse.Input;
    }


    public string Name { get; }


    public string Arguments { get; }


    public string Result
    {
        get => _result;
        private set => SetProperty(ref _result, value);
    }


    public ToolCallState State
    {
        get => _state;
        private set => SetProperty(ref _state, value);
    }


    internal string ToolUseId { get; }


    internal void Complete(bool isError, string content)
    {
        Guard.ThrowIf.Argument.IsNull(content);

        // Result is set before State, so anything that reads Result when State changes already
        // finds the content.
        Result = content;
        State = isError ? ToolCallState.Failed : ToolCallState.Succeeded;
    }


    internal void MarkNotRun()
    {
        // Result is left unchanged.
        State = ToolCallState.NotRun;
    }
}
