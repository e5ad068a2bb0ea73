using System;
using System.Collections.Immutable;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.CAE.AiTools.Contract;

/// <summary>
/// The kind of every common tool, by which the relay and the bridge gate a call.
/// </summary>
public static class CommonToolKinds
{
    /// <summary>
    /// The common tools and their kinds: only create_record adds and only edit_record edits, the
    /// others read.
    /// </summary>
    private static readonly ImmutableArray<(string Name, ToolKind Kind)> All =
    [
        (CommonToolNames.GetProject, ToolKind.Read),
        (CommonToolNames.RunChecks, ToolKind.Read),
        (CommonToolNames.ListTables, ToolKind.Read),
        (CommonToolNames.FindCatalog, ToolKind.Read),
        (CommonToolNames.Describe, ToolKind.Read),
        (CommonToolNames.CreateRecord, ToolKind.Add),
        (CommonToolNames.EditRecord, ToolKind.Edit),
    ];

    /// <summary>The kind of the named tool.</summary>
    /// <exception cref="ArgumentException">The name is none of the common tools: an unknown tool
    /// never passes the gate as a reading one.</exception>
    public static ToolKind Of(string tool)
    {
        Guard.ThrowIf.Argument.IsNull(tool, nameof(tool));

        foreach ((string name, ToolKind kind) in All)
        {
            if (name == tool)
            {
                return kind;
            }
        }

        throw new ArgumentException($"The tool '{tool}' has no kind", nameof(tool));
    }
}
