using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.CAE.Mcp.Relay;

//! Виды инструментов по имени. Kinds of the tools by name
public interface IToolKinds
{
	/// <summary>
	/// Looks up the kind of a tool from its wire name.
	/// </summary>
	ToolKind Of(string tool);
}
