namespace Prisarix.AgentChat.Answers;

using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Prisarix.AgentChat.Hosting;
using Prisarix.AgentChat.Products;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

/// <summary>
/// The tools of one answer, merged from every source of the answer.
/// </summary>
internal sealed class Toolbox
{
    private readonly ConstantDictionary<string, OwnedTool> _tools;

    public Toolbox(ImmutableArray<IToolSource> sources, IChatLog log)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(!sources.IsDefault);
        Guard.ThrowIf.Argument.IsNull(log);

        // Ordinal keys keep names that differ only in case as separate tools.
        var tools = new Dictionary<string, OwnedTool>(StringComparer.Ordinal);
        var shown = ImmutableArray.CreateBuilder<ToolDescription>();
        // Sources are taken in order, so when two sources share a name the earlier one owns it.
        foreach (var source in sources)
        {
            foreach (var description in source.Tools)
            {
                // A tool from a later source with a taken name is logged and left out of both the
                // lookup and the shown list.
                if (tools.TryAdd(description.Name, new OwnedTool(description, source)))
                {
                    shown.Add(description);
                }
                else
                {
                    log.Write($"Tool '{description.Name}' is hidden: an earlier tool source has a tool with the same name.");
                }
            }
        }

        // Lookup and shown list hold the same tools, so every shown name can be asked.
        _tools = tools.ToConstantDictionary(pair => pair.Key, pair => pair.Value);
        Tools = shown.ToImmutable();
        // Blank guidance is dropped so no empty blocks sit between the separators; with no
        // guidance the result is an empty string.
        Instructions = string.Join("\n\n",
            sources.Select(source => source.Instructions).Where(instructions => !string.IsNullOrWhiteSpace(instructions)));
    }

    /// <summary>
    /// Guidance of every source of the toolbox, in the order of the sources.
    /// </summary>
    public string Instructions { get; }

    /// <summary>
    /// The tools of the toolbox as they were at the start of the answer.
    /// </summary>
    public ImmutableArray<ToolDescription> Tools { get; }

    /// <summary>
    /// A tool of the toolbox by its name or null when there is no such tool.
    /// </summary>
    /// <param name="name">The name from the model.</param>
    /// <returns>The description and the source owning the tool.</returns>
    public (ToolDescription Description, IToolSource Source)? Ask(string name)
    {
        Guard.ThrowIf.Argument.IsNull(name);

        return _tools.TryGetValue(name, out var tool) ? (tool.Description, tool.Source) : null;
    }

    /// <summary>
    /// The description of a tool of the toolbox by its name, as it was at the start of the answer, or null when there is no such tool.
    /// </summary>
    /// <param name="name">The name from the model.</param>
    public ToolDescription? Find(string name) => Ask(name)?.Description;

    /// <summary>
    /// The description of a tool as its source has it now, or null when the tool is not in the toolbox or its source
    /// has withdrawn it.
    /// </summary>
    /// <param name="name">The name from the model.</param>
    public Task<ToolDescription?> FindCurrentAsync(string name)
    {
        var owned = Ask(name);
        return owned is { } tool ? tool.Source.FindCurrentAsync(name) : Task.FromResult<ToolDescription?>(null);
    }

    /// <summary>
    /// Calls a tool through the source owning it.
    /// </summary>
    /// <param name="call">The call of the model.</param>
    /// <param name="stop">Stops the call.</param>
    /// <exception cref="InvalidOperationException">The toolbox has no tool of that name.</exception>
    public Task<ToolResult> CallAsync(ToolCall call, CancellationToken stop)
    {
        Guard.ThrowIf.Argument.IsNull(call);

        var owned = Ask(call.Name) ?? throw new InvalidOperationException($"The toolbox has no tool '{call.Name}'.");
        return owned.Source.CallAsync(call, stop);
    }

    private sealed record OwnedTool(
        ToolDescription Description,
        IToolSource Source);
}
