using Prisarix.ASU.ProjectEditor.Cables;
using Prisarix.ASU.ProjectEditor.Composition;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.Utils;

namespace Prisarix.ASU.AiBridge;

/// <summary>State of one editor window while the agent works on it.</summary>
[Component]
public sealed class CadWork
{
	public CadWork(IProjectCables cables, IAsuProjectDocuments documents, ICommandLine commandLine)
	{
		// Every dependency is checked here, so the three properties are never null once the object
		// exists.
		Guard.ThrowIf.Argument.IsNull(cables, "cables");
		Guard.ThrowIf.Argument.IsNull(documents, "documents");
		Guard.ThrowIf.Argument.IsNull(commandLine, "commandLine");

		// The properties have no setters, so these are the only assignments and the window keeps
		// the same services for its lifetime.
		Cables = cables;
		Documents = documents;
		CommandLine = commandLine;
	}

	/// <summary>Cables of the project, and their lengths as evviVel laid them.</summary>
	public IProjectCables Cables { get; }

	/// <summary>The documents of the project.</summary>
	public IAsuProjectDocuments Documents { get; }

	/// <summary>The command line that runs evviVel's commands.</summary>
	public ICommandLine CommandLine { get; }
}
