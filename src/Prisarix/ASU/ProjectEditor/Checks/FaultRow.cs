namespace Prisarix.ASU.ProjectEditor.Checks;

/// <summary>
/// A fault in the project, of a check that found it.
/// </summary>
public sealed class FaultRow
{
	/// <summary>
	/// Initializes the row.
	/// </summary>
	/// <param name="check">The title of the check that found the fault.</param>
	/// <param name="fault">The fault.</param>
	public FaultRow(string check, ProjectFault fault)
	{
		// Title and fault are required; a row without them could not be shown in the list.
		Guard.ThrowIf.Argument.IsNull(check);
		Guard.ThrowIf.Argument.IsNull(fault);

		Check = check;
		Fault = fault;
	}

	/// <summary>
	/// The title of the check that found the fault.
	/// </summary>
	public string Check { get; }

	/// <summary>
	/// The message of the fault.
	/// </summary>
	public string Message => Fault.Message;

	/// <summary>
	/// The fault.
	/// </summary>
	public ProjectFault Fault { get; }
}
