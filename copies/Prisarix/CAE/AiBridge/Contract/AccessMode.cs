namespace Prisarix.CAE.AiBridge.Contract;

/// <summary>How a tool's own body is reached while the model bridge's access is <b>Cautious</b>.</summary>
public enum AccessMode
{
	/// <summary>The tool runs as it asks.</summary>
	Allow,

	/// <summary>The tool runs once the user has said yes through the evviVel wrapper.</summary>
	Ask,

	/// <summary>The tool does not run while the wrapper holds the model bridge in Cautious.</summary>
	Deny,
}
