namespace Prisarix.CAE.AiBridge.Contract;

//! Режим доступа к инструменту. Access mode of a tool
public enum AccessMode
{
	/// <summary>
	/// Allow has the value 0, so an unset mode reads as Allow.
	/// </summary>
	Allow = 0,
	Ask = 1,
	Deny = 2,
}
