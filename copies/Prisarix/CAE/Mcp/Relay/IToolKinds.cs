using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.CAE.Mcp.Relay;

/// <summary>What each tool a relay is made of does to its work.</summary>
public interface IToolKinds
{
        /// <summary>What the tool is.</summary>
        ToolKind Of(string tool);
}
