namespace Prisarix.ASU.Mcp;

//! Описания аргументов инструментов, одни на все. Descriptions of the argument of the tools of the assistant, one for all
internal static class ArgumentDescriptions
{
	/// <summary>
	/// These are constants so they can be used inside attribute arguments and joined at compile
	/// time.
	/// </summary>
	public const string ElementNumber = "Element number from get_project";
	public const string NodeName = "Node name from get_project";
	public const string CabinetPosition = "Cabinet position from get_project";
	public const string DeviceAddress = "Device address <cabinet>/<device> from get_project";
	/// <summary>
	/// Used only by get_project; it limits reading to a branch and must not name a node or cabinet.
	/// </summary>
	public const string Branch = "Element number from an earlier get_project, never a node or cabinet: its branch only; omit for all";
	public const string InstallationList = "field (default), cabinet or sensing";
	public const string DeviceKindList = "sensor, actuator, switching, controller, module, power supply";
	public const string StandAloneDevice = "Name of a device standing by itself from get_project, such as TE1";
	public const string CableReference = "Ref from find_catalog of kind cable";
}
