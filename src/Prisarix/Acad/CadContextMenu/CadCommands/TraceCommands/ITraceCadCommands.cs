using Prisarix.Acad.CadCommand;

namespace Prisarix.Acad.CadContextMenu.CadCommands.TraceCommands
{
	/// <summary>
	/// Adds a vertex to the selected trace.
	/// </summary>
	public interface IAddTraceVertexCadCommand : ICadCommand
	{
	}

	/// <summary>
	/// Removes a vertex of the selected trace.
	/// </summary>
	public interface IRemoveTraceVertexCadCommand : ICadCommand
	{
	}

	/// <summary>
	/// Breaks the selected trace at a vertex.
	/// </summary>
	public interface IBreakTraceVertexCadCommand : ICadCommand
	{
	}

	/// <summary>
	/// Reverses the direction of the line type of the selected traces.
	/// </summary>
	public interface IChangeTraceLineTypeDirectionCadCommand : ICadCommand
	{
	}

	/// <summary>
	/// Changes the orientation of the selected traces.
	/// </summary>
	public interface IChangeTraceOrientationCadCommand : ICadCommand
	{
	}
}
