namespace Prisarix.AgentChat.Answers;

using Prisarix.AgentChat.Products;

/// <summary>
/// What the user is asked to confirm before a tool performs its action.
/// </summary>
internal sealed record ToolConfirmation
{
    /// <param name="tool">The description of the tool.</param>
    /// <param name="arguments">The raw arguments as they came from the model.</param>
    public ToolConfirmation(ToolDescription tool, string arguments)
    {
        // Both parts are required; the arguments may still be empty text.
        Guard.ThrowIf.Argument.IsNull(tool);
        Guard.ThrowIf.Argument.IsNull(arguments);

        // The arguments are kept as the model sent them so the user sees exactly what would be
        // run.
        Tool = tool;
        Arguments = arguments;
    }

    /// <summary>
    /// The description of the tool.
    /// </summary>
    public ToolDescription Tool { get; }

    /// <summary>
    /// The raw arguments as they came from the model.
    /// </summary>
    public string Arguments { get; }
}
