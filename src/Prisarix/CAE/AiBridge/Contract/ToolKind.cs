using System;
using System.Collections.Immutable;

namespace Prisarix.CAE.AiBridge.Contract;

/// <summary>
///   Which kind of a tool this is: from it is decided what the allowance/refusal checkbox of a client program permits and,
///   therefore, which tools come to exist in the server.
/// </summary>
public sealed class ToolKind
{
	/// <summary>
	/// Reading the mode is always possible; setting it only for kinds that have a with function.
	/// </summary>
	private readonly Func<AiAccess, AccessMode> _modeIn;
	private readonly Func<AiAccess, AccessMode, AiAccess>? _with;

	private ToolKind(string id, string verb, Func<AiAccess, AccessMode> modeIn, Func<AiAccess, AccessMode, AiAccess>? with)
	{
		Id = id;
		Verb = verb;
		_modeIn = modeIn;
		_with = with;
	}

	/// <summary>
	///   What is written in the name of the tools (and of the permissions).
	/// </summary>
	public string Id { get; }

	/// <summary>
	///   The verb of the permissions ('read' answers 'Allow reading':) brought to the question.
	/// </summary>
	public string Verb { get; }

	/// <summary>
	///   The mode of this kind of a tool.
	/// </summary>
	public AccessMode ModeIn(AiAccess access)
	{
		Guard.ThrowIf.Argument.IsNull(access);

		return _modeIn.Invoke(access);
	}

	/// <summary>
	///   The same set of permissions, with the mode of this kind of a tool replaced.
	/// </summary>
	public AiAccess With(AiAccess access, AccessMode mode)
	{
		Guard.ThrowIf.Argument.IsNull(access);

		// Read has no with function, so asking it for a mode change throws instead of returning
		// unchanged permissions.
		return _with?.Invoke(access, mode) ?? throw new InvalidOperationException($"The AI may always {Verb}, the '{Id}' kind has no mode to set");
	}

	/// <summary>
	///   The reading tools: always allowed.
	/// </summary>
	public static ToolKind Read { get; } = new(nameof(Read).ToLower(), "read", _ =>
	{
		return AccessMode.Allow;
	}, null);

	/// <summary>
	///   The tools that create.
	/// </summary>
	public static ToolKind Add { get; } = new(nameof(Add).ToLower(), "add", static access => access.Add, static (access, mode) => access with { Add = mode });

	/// <summary>
	///   The tools that change.
	/// </summary>
	public static ToolKind Edit { get; } = new(nameof(Edit).ToLower(), "change", static access => access.Edit, static (access, mode) => access with { Edit = mode });

	/// <summary>
	///   The tools that remove.
	/// </summary>
	public static ToolKind Delete { get; } = new(nameof(Delete).ToLower(), "delete", static access => access.Delete, static (access, mode) => access with { Delete = mode });

	/// <summary>
	///   The kinds of tools whose mode the user chooses, in the order the bridge menu offers them.
	/// </summary>
	public static ImmutableArray<ToolKind> Changeable { get; } = [Add, Edit, Delete];
}
