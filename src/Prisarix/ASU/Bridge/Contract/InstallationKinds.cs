using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract;

/// <summary>
/// The kinds of installation of a field device.
/// </summary>
public static class InstallationKinds
{
	/// <summary>
	/// A field installation, the default.
	/// </summary>
	public const string Field = "field";

	/// <summary>
	/// An installation in a cabinet.
	/// </summary>
	public const string Cabinet = "cabinet";

	/// <summary>
	/// A sensing installation.
	/// </summary>
	public const string Sensing = "sensing";

	/// <summary>
	/// Every kind.
	/// </summary>
	public static ImmutableArray<string> All { get; } = [Field, Cabinet, Sensing];
}
