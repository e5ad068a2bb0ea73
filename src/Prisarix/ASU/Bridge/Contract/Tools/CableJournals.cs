namespace Prisarix.ASU.Bridge.Contract.Tools;

//! Журналы кабелей. Cable journals
public static class CableJournals
{
	/// <summary>
	/// Wire strings shared by both ends of the contract; changing one breaks the other end.
	/// </summary>
	public const string Signal = "signal";
	public const string Interface = "interface";
}
