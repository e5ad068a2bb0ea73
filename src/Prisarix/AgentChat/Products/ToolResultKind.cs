namespace Prisarix.AgentChat.Products;

/// <summary>
/// How a tool call ended.
/// </summary>
public enum ToolResultKind
{
    /// <summary>The tool ran; the content is its answer.</summary>
    Success,

    /// <summary>The tool failed; the content tells the model why.</summary>
    Error,

    /// <summary>The product could not run the tool now; the call is to be tried again later.</summary>
    Busy,
}
