/*
 * Describes a bridge tool by name, title and kind, and opens a BridgeCall for it.
 */
using Prisarix.CAE.AiBridge.Contract;
using System.Text.Json;

namespace Prisarix.CAE.AiBridge.Channel;

public interface IBridgeTool
{
    string Name { get; }
    string Title { get; }
    ToolKind Kind { get; }
    BridgeCall Open();
}
