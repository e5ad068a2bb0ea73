namespace Prisarix.AgentChat.Answers;

using System.Collections.Immutable;
using Prisarix.AgentChat.Products;

/// <summary>
/// One describing of the tools of the chat for its tools panel.
/// </summary>
internal sealed record ToolCatalogContents
{
    public ToolCatalogContents(string productTitle, ImmutableArray<ToolDescription> productTools, ImmutableArray<ToolDescription> chatTools, string instructions, ImmutableArray<string> problems)
    {
        // Every part is required; the arrays must be initialized, though they may be empty.
        Guard.ThrowIf.Argument.IsNull(productTitle);
        Guard.ThrowIf.Argument.IsStructNotInitialized(!productTools.IsDefault);
        Guard.ThrowIf.Argument.IsStructNotInitialized(!chatTools.IsDefault);
        Guard.ThrowIf.Argument.IsNull(instructions);
        Guard.ThrowIf.Argument.IsStructNotInitialized(!problems.IsDefault);

        // The record holds one describing, so it does not follow later changes of the toolset.
        ProductTitle = productTitle;
        ProductTools = productTools;
        ChatTools = chatTools;
        Instructions = instructions;
        Problems = problems;
    }

    /// <summary>
    /// The title of the providing program for the headline of the catalog.
    /// </summary>
    public string ProductTitle { get; }

    /// <summary>
    /// The program-owned tools with their descriptions.
    /// </summary>
    public ImmutableArray<ToolDescription> ProductTools { get; }

    /// <summary>
    /// The ready-made chat tools of chat's own filters.
    /// </summary>
    public ImmutableArray<ToolDescription> ChatTools { get; }

    /// <summary>
    /// The guidance of the chat and the providing program composed into one block.
    /// </summary>
    public string Instructions { get; }

    /// <summary>
    /// What the providing program reported as wrong with its tools.
    /// </summary>
    public ImmutableArray<string> Problems { get; }
}
