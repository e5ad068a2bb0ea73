using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Utils;
using Prisarix.Guard;
using static Prisarix.Guard.ThrowIf;
using Prisarix.Acad.Interop.NativeComponent;

namespace Prisarix.CAE.AiBridge.Calls;

/// <summary>
/// The command line of evviVel, over the service answering whether the application is in a state
/// to accept a new command.
/// </summary>
[Component]
public sealed class CadCommandLine : ICommandLine
{
	private readonly ICwCadDocService _document;

	public CadCommandLine(ICwCadDocService document)
	{
		Argument.IsNull(document);

		_document = document;
	}

	public void EnsureIdle()
	{
		// The check is made before any work, so a call made during a running command fails at once
		// with bridge_busy.
		if (!_document.IsQuiescentState())
		{
			throw new ToolFailure("bridge_busy", "evviVel runs a command: ask the user to finish or cancel it, then repeat the call");
		}
	}
}
