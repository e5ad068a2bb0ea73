namespace Prisarix.ASU.Bridge.Contract.Tools;

//! Виды гнёзд устройства. Kinds of slots of a device
public static class SlotKinds
{
	/// <summary>
	/// Wire strings for the kinds of slots; they are compared as text.
	/// </summary>
	public const string Interface = "interface";
	public const string Port = "port";
}
