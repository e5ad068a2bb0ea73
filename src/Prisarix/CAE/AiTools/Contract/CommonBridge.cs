namespace Prisarix.CAE.AiTools.Contract;

/// <summary>What the products and their relay share.</summary>
public static class CommonBridge
{
	/// <summary>
	/// Products and the relay must share this number; a different one is reported as
	/// contract_mismatch.
	/// </summary>
	public const int Contract = 1;
	/// <summary>
	/// Products start the relay by this file name and pass their product after the argument below.
	/// </summary>
	public const string Relay = "CwMcp.exe";
	public const string ProductArgument = "--product";
}
