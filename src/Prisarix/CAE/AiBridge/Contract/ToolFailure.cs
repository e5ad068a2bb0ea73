using System;
using System.Collections.Immutable;

namespace Prisarix.CAE.AiBridge.Contract;

/// <summary>
///   A rejected tool call: <see cref="Code" /> tells the AI assistent what has happened like a file name does, and tells us
///   who has refused it — the add-in says SW-…, this side says MCP-…. <see cref="Hints" /> names the tools (or the
///   permission) whose use would have made the call possible: the assistent tries again with them, without a question
///   of ours.
/// </summary>
public sealed class ToolFailure : Exception
{
	/// <summary>
	/// Without hints the array is empty, not default, so Hints can always be enumerated.
	/// </summary>
	public ToolFailure(string code, string message) : this(code, message, ImmutableArray<string>.Empty)
	{
		Guard.ThrowIf.Argument.IsNull(code);
		Guard.ThrowIf.Argument.IsNull(message);
	}

	/// <summary>
	/// Code is kept apart from Message so the refusing side (SW- or MCP-) stays machine readable.
	/// </summary>
	public ToolFailure(string code, string message, ImmutableArray<string> hints) : base(message)
	{
		Guard.ThrowIf.Argument.IsNull(code);
		Guard.ThrowIf.Argument.IsNull(message);

		Code = code;
		Hints = hints;
	}

	public string Code { get; }

	public ImmutableArray<string> Hints { get; }
}
