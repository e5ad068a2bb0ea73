using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract;

/// <summary>
/// The kinds of an element of the project tree, in the top-down order they nest in.
/// </summary>
public static class ElementKinds
{
	/// <summary>
	/// A system.
	/// </summary>
	public const string System = "system";

	/// <summary>
	/// A territorial block, under a system or another block.
	/// </summary>
	public const string Territorial = "territorial";

	/// <summary>
	/// A functional subsystem, under any element.
	/// </summary>
	public const string Functional = "functional";

	/// <summary>
	/// Every kind, top down.
	/// </summary>
	public static ImmutableArray<string> All { get; } = [System, Territorial, Functional];
}
